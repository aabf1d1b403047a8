// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and the script attributes), written from this project's calls; it is not Unity.
// Messages (Awake, OnEnable, OnDisable) go out through Player.Sync.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>Carried out at the end of the frame.</summary>
		public static void Destroy (Object obj) {
			Player.destroys.Add(obj);
		}

		/// <summary>A new active copy of a GameObject, with its components and their field values.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)", false);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component c in source.components) {
				if(c is Transform) continue;
				Component clone = copy.Attach(c.GetType());
				for(Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue(clone, f.GetValue(c));
					}
				}
			}
			copy.SetActive(true);
			return copy;
		}

		/// <summary>Components of type T on objects active in the hierarchy.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object {
			return Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active;

		public GameObject (string name) : this(name, true) { }

		internal GameObject (string name, bool active) {
			this.name = name;
			this.active = active;
			transform = (Transform)Attach(typeof(Transform));
			Player.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
			Player.Sync(this);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the types named by [RequireComponent] first.</summary>
		public Component AddComponent (Type type) {
			foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if(!components.Any(required.type.IsInstanceOfType)) {
					AddComponent(required.type);
				}
			}
			Component c = Attach(type);
			Player.Sync(c);
			return c;
		}

		internal Component Attach (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		internal bool destroyed, awoken, live, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set { on = value; Player.Sync(this); }
		}
	}

	public class MonoBehaviour : Behaviour { }

	/// <summary>Plain: positions are world values, and a parent does not move its children.</summary>
	public sealed class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = new Quaternion(0f, 0f, 0f, 1f);
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public Transform parent {
			get { return up; }
			set {
				if(up != null) up.children.Remove(this);
				up = value;
				if(up != null) up.children.Add(this);
				Player.Sync(gameObject);
			}
		}
	}

	public sealed class SerializeField : Attribute { }

	public sealed class HideInInspector : Attribute { }

	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type type;
		public RequireComponent (Type requiredComponent) { type = requiredComponent; }
	}
}
