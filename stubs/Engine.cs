// Stand-in for Unity's engine services and built-in components, written from this project's
// calls; it is not Unity. There is no sound device and no renderer: an AudioSource's time runs
// with the frames, and Blit and Gizmos draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Application {
		public static bool isEditor { get { return Player.isEditor; } }
		public static bool isPlaying { get { return Player.isPlaying; } }
		public static void Quit () { Player.quit = true; }
		/// <summary>Asks the host for the level; Player.level records it.</summary>
		public static void LoadLevel (int index) { Player.level = index; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static bool GetKey (KeyCode key) { return Player.keys.Contains(key); }
	}

	public sealed class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays its clip from when it is enabled and stops at the clip's end.</summary>
	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		void OnEnable () { isPlaying = clip != null; }
		void OnDisable () { isPlaying = false; }

		internal void Advance (float deltaTime) {
			if(!isPlaying) return;
			time += deltaTime;
			if(time >= clip.length) {
				isPlaying = false;
				time = 0f;
			}
		}
	}

	public sealed class Light : Behaviour {
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public sealed class Camera : Behaviour {
		/// <summary>The first enabled camera on an active object.</summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class MeshFilter : Component {
		public Mesh mesh;
	}

	public sealed class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];

		public void Clear () {
			vertices = new Vector3[0];
			triangles = new int[0];
			colors = new Color[0];
			uv = new Vector2[0];
		}
	}

	public sealed class Shader : Object { }

	public sealed class RenderTexture : Object { }

	/// <summary>Keeps each value set on it by name.</summary>
	public sealed class Material : Object {
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader;

		public Material (Shader shader) { this.shader = shader; }

		T Get<T> (string name) { object v; return values.TryGetValue(name, out v) ? (T)v : default(T); }
		public void SetFloat (string name, float value) { values[name] = value; }
		public void SetColor (string name, Color value) { values[name] = value; }
		public void SetVector (string name, Vector4 value) { values[name] = value; }
		public float GetFloat (string name) { return Get<float>(name); }
		public Color GetColor (string name) { return Get<Color>(name); }
		public Vector4 GetVector (string name) { return Get<Vector4>(name); }
	}

	public static class Graphics {
		public static void Blit (RenderTexture source, RenderTexture dest, Material mat) { }
	}

	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawWireSphere (Vector3 center, float radius) { }
	}

	/// <summary>Its box is the object's position ± localScale / 2, along the world axes.</summary>
	public sealed class BoxCollider : Component { }

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
	}

	public static class Physics {
		/// <summary>The nearest BoxCollider ahead of origin; a box the ray starts inside is not hit.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			float best = float.PositiveInfinity;
			foreach(BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
				Vector3 p = box.transform.position, s = box.transform.localScale;
				float[] centre = { p.x, p.y, p.z }, half = { Math.Abs(s.x) / 2f, Math.Abs(s.y) / 2f, Math.Abs(s.z) / 2f };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				for(int i = 0; i < 3; i++) {
					if(dir[i] == 0f) {
						if(Math.Abs(o[i] - centre[i]) > half[i]) far = float.NegativeInfinity;
						continue;
					}
					float a = (centre[i] - half[i] - o[i]) / dir[i], b = (centre[i] + half[i] - o[i]) / dir[i];
					if(Math.Min(a, b) > near) { near = Math.Min(a, b); axis = i; }
					far = Math.Min(far, Math.Max(a, b));
				}
				if(axis < 0 || near < 0f || near > far || near >= best) continue;
				best = near;
				float[] n = new float[3];
				n[axis] = -Math.Sign(dir[axis]);
				hitInfo.point = origin + d * near;
				hitInfo.normal = new Vector3(n[0], n[1], n[2]);
			}
			return best < float.PositiveInfinity;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}
}

namespace UnityStandardAssets.ImageEffects {
	using UnityEngine;

	public class ImageEffectBase : MonoBehaviour {
		public Shader shader;
		Material made;

		/// <summary>Made from the shader on first use.</summary>
		protected Material material {
			get {
				if(made == null) made = new Material(shader);
				return made;
			}
		}
	}
}
