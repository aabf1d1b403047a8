// The host's part of Unity's player for this demo, through the stand-in engine in stubs/: it loads
// level 0 (the warning), then level 1 with every component, and steps frames to the soundtrack's end.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

static class Program {

	const float Frame = 1f / 30f;

	/// <summary>A scene object, given its components while inactive and then activated, as a level loads.</summary>
	static GameObject Make (string name, Action<GameObject> setup = null, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject(name);
		g.SetActive(false);
		if(parent != null) g.transform.parent = parent.transform;
		if(setup != null) setup(g);
		g.SetActive(active);
		return g;
	}

	/// <summary>Adds a component and sets its fields by name, as the inspector holds them.</summary>
	static T Add<T> (GameObject g, params object[] fields) where T : Component {
		T c = g.AddComponent<T>();
		for(int i = 0; i < fields.Length; i += 2) Player.Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	static GameObject[] Many (string name, int count, Action<GameObject, int> setup = null, GameObject parent = null) {
		return Enumerable.Range(0, count).Select(i => Make(name + " " + i, g => { if(setup != null) setup(g, i); }, parent)).ToArray();
	}

	static void Main () {
		GameObject first = Make("First warning"), second = Make("Second warning");
		Make("Warning", g => Add<WarningScene>(g, "w0", first, "w1", second));
		bool told = false;
		while(Player.level != 1) {
			Player.Step(Frame);
			if(second.activeSelf && !told) {
				told = true;
				Console.WriteLine("{0:F1} s: second warning", Time.time);
			}
		}
		Console.WriteLine("{0:F1} s: level 1 asked for, loading it", Time.time);
		Player.NewScene();
		PlayLevel1();
	}

	static void PlayLevel1 () {
		Shader shader = new Shader();
		AudioSource music = null;
		Make("Master", g => {
			music = g.AddComponent<AudioSource>();
			music.clip = AudioClip.Create("soundtrack", 190 * 44100, 2, 44100, false);
			g.AddComponent<Master>();
			g.AddComponent<AutoExit>();
		});
		Curtain curtain = null;
		Make("Main Camera", g => {
			g.transform.position = new Vector3(0f, 1f, -10f);
			g.AddComponent<Camera>();
			curtain = Add<Curtain>(g, "shader", shader);
			Add<Curtain1>(g, "shader", shader, "open", 1.1f);
			Add<CurtainOutro>(g, "shader", shader);
			Add<ExposureOffsetGamma>(g, "shader", shader);
			Add<FadeColor>(g, "shader", shader, "color", new Color(0f, 0f, 0f));
			Add<S02_Overlay>(g, "shader", shader, "intensity", 0.5f);
			Add<S02_AnimateCamera>(g, "startTime", 60f, "startZ", -10f, "speed", 0.2f);
		});
		Make("Debug text", g => { g.AddComponent<UnityEngine.UI.Text>(); g.AddComponent<DebugDraw>(); }, Make("Debug canvas"));

		Light fadeLight = null, colourLight = null;
		Make("Fade-in light", g => { fadeLight = g.AddComponent<Light>(); Add<FadeInLight>(g, "duration", 32f, "max", 2f); });
		Make("Beat light", g => { g.AddComponent<Light>(); g.AddComponent<LightFader>(); });
		Make("Swinging light", g => { g.AddComponent<Light>(); g.AddComponent<RotateLight>(); });
		Make("Colour light", g => {
			colourLight = g.AddComponent<Light>();
			Add<S01_LightColorAtTime>(g, "colors", new[] {
				new { startTime = 0f, fadeDuration = 0f, color = new Color(0f, 0f, 0f) },
				new { startTime = 5f, fadeDuration = 10f, color = new Color(1f, 0.2f, 0f) },
				new { startTime = 60f, fadeDuration = 20f, color = new Color(0.2f, 0.4f, 1f) },
				new { startTime = 120f, fadeDuration = 40f, color = Color.white }
			});
		});
		Make("Hover light", g => { g.AddComponent<Light>(); Add<S01_Hover_Pointlight>(g, "scale", new Vector2(2f, 1f)); });

		GameObject logo2 = Make("Logo 2", g => Add<S01_LogoKill>(g, "startTime", 50f, "duration", 4f, "rotations", new[] { new Vector3(0f, 0f, 180f) }, "scale", new Vector3(2f, 2f, 0f)), active: false);
		GameObject logo1 = Make("Logo 1", g => {
			Add<S01_AnimateLogo>(g, "offset", 2f, "fade_scale", 0.25f, "anim_scale", 1f, "targets", new[] { new Material(shader) });
			Add<S01_LogoKill>(g, "startTime", 20f, "duration", 4f, "rotations", new[] { new Vector3(0f, 360f, 0f) }, "scale", new Vector3(1f, 1f, 1f), "nextLogo", logo2);
		});
		// The scene-1 lasers go when the first logo does.
		Make("Laser cleanup", g => g.AddComponent<LaserCleanup>(), logo1);
		Make("Bars", g => Add<S01_VBars_Animation>(g, "startTime", 5f, "endTime", 30f, "loopDuration", 2f));

		foreach(Vector3 side in new[] { new Vector3(0f, 0f, 1f), new Vector3(0f, 0f, -1f), new Vector3(1f, 0f, 0f), new Vector3(-1f, 0f, 0f) }) {
			Make("Wall", g => {
				g.transform.position = side * 10.5f;
				g.transform.localScale = new Vector3(side.x == 0f ? 22f : 1f, 10f, side.z == 0f ? 22f : 1f);
				g.AddComponent<BoxCollider>();
			});
		}
		GameObject prefabs = Make("Laser prefabs", active: false);
		GameObject beam2 = Make("S02 beam", g => Add<S02_Laser>(g, "speed", 20f, "prefab", g), prefabs);
		GameObject beam3 = Make("S03 beam", g => Add<S03_Laser>(g, "speed", 20f, "prefab", g), prefabs);
		Make("S02 laser", g => { g.transform.rotation = Quaternion.Euler(0f, 30f, 0f); Add<S02_Laser>(g, "speed", 20f, "idlesize", 1f, "prefab", beam2, "startBeat", 32f); });
		Make("S03 laser", g => { g.transform.rotation = Quaternion.Euler(0f, -60f, 0f); Add<S03_Laser>(g, "speed", 20f, "prefab", beam3); });
		GameObject laserSet = Make("Laser set");
		Make("Laser animator", g => g.AddComponent<LaserAnimator>().sets = new[] {
			new LaserAnimator.LaserSet { set = laserSet, mtl = new Material(shader), color = new Color(0f, 1f, 0f), duration = 2f, ontimes = new[] { 32f, 64f, 96f, 128f, 160f } }
		});
		Make("Laser flicker", g => Add<LaserFlicker>(g, "laser", Many("Flicker laser", 8)));

		GameObject[] gabberLights = Many("Gabber light", 3, (g, i) => g.AddComponent<Light>());
		Transform[] shots = Many("Shot", 2, (g, i) => g.transform.position = new Vector3(i * 4f - 2f, 2f, -6f)).Select(g => g.transform).ToArray();
		Make("Gabber shots", g => Add<GabberShots>(g,
			"setups", new[] { new { active = new[] { gabberLights[0] } }, new { active = new[] { gabberLights[1], gabberLights[2] } } },
			"cameras", shots,
			"switchBeats", new[] { new { beat = 0, light_set = 0, camera = 0 }, new { beat = 2, light_set = 1, camera = 1 } }));

		Make("Backdrop", g => Add<BackdropAnimation>(g, "material", new Material(shader)));
		Make("Shattering horse", g => Add<HorseShatter>(g, "startTime", 400f, "endTime", 440f, "endValue", 1f, "material", new Material(shader)));
		GameObject mesh = Make("Mesh", g => g.AddComponent<MeshGenerator>());
		Make("Wide mesh", g => g.AddComponent<MeshGenerator1>());
		Make("Broken mesh", g => g.AddComponent<MeshGenerator_Broken>());
		GameObject noiseTarget = Make("Noise target", g => g.AddComponent<MeshRenderer>().sharedMaterial = new Material(shader));
		Make("Noise", g => Add<NoiseHelper>(g, "target", noiseTarget, "radius", 3f, "endStrength", 1f, "noise", true, "noiseStrength", 0.2f,
			"startTime", 100f, "endTime", 120f, "snapPositions", new[] { new Vector3(-2f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(2f, 0f, 0f) }));

		GameObject[] triangles = Many("Triangles", 2);
		Make("S06", g => Add<S06Manager>(g, "beginSineBeat", 400f, "sineMaxSize", 0.5f, "sineFadeInDuration", 8f,
			"quads", Many("Quad", 4, (q, i) => q.transform.position = new Vector3(i * 2f - 3f, 2.62f, 0f)),
			"marvinPaardenStartBeat", 480f, "marvinPaardenEachDuration", 2f, "marvinPaarden", Many("Marvin horse", 3),
			"triangles", new[] { new { triangles = triangles[0], startBeat = 420f, endBeat = 440f }, new { triangles = triangles[1], startBeat = 440f, endBeat = 460f } },
			"noiseFadeStartBeat", 400f, "noiseFadeEndBeat", 480f, "noiseStrengthTarget", 1f, "noiseMaterial", new Material(shader),
			"cameraShakeStartBeat", 500f, "cameraShakeAmount", 2f));
		GameObject[] texts = null;
		Make("Text sequence", g => {
			texts = Many("Text", 4, parent: g);
			Add<TextSequence>(g, "startBeat", 64f, "activationSequence", texts);
		});
		GameObject horse = Make("Horse", g => g.AddComponent<paardHeadbanger>());
		Make("Horse entrance", g => Add<activatepaard>(g, "startBeat", 256, "paard", horse));

		Material curtainMaterial = (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(curtain);
		for(float next = 10f; !Player.quit; ) {
			Player.Step(Frame);
			if(music.time < next) continue;
			next += 10f;
			Mesh generated = mesh.GetComponent<MeshFilter>().mesh;
			Console.WriteLine("{0,5:F1} s  beat {1,5:F1}  BPM {2}  curtain open {3:F2}  fade-in light {4:F2}  colour {5}  logo {6}  text {7}  mesh vertices {8}  lasers {9}  camera {10}",
				AudioTime.time, AudioTime.beat, AudioTime.BPM, curtainMaterial.GetFloat("_Open"), fadeLight.intensity, colourLight.color,
				logo1.activeSelf ? logo1.name : logo2.activeSelf ? logo2.name : "none",
				texts.FirstOrDefault(t => t.activeInHierarchy)?.name ?? "none",
				generated == null ? 0 : generated.vertices.Length,
				UnityEngine.Object.FindObjectsOfType<S02_Laser>().Length + UnityEngine.Object.FindObjectsOfType<S03_Laser>().Length,
				Camera.main.transform.position);
		}
		Console.WriteLine("{0:F1} s: the soundtrack ended and AutoExit quit", Time.time);
	}
}
