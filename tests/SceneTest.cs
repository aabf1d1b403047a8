using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The stand-in engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test begins a new scene, as the player does when it loads a level.</summary>
public abstract class SceneTest {

	protected AudioSource music;

	protected SceneTest () {
		Player.NewScene();
		Random.InitState(1);
	}

	/// <summary>Master's object with the soundtrack, set up before it is activated, as a scene loads.</summary>
	protected AudioSource Music (float length = 190f) {
		GameObject master = new GameObject("Master");
		master.SetActive(false);
		music = master.AddComponent<AudioSource>();
		music.clip = AudioClip.Create("soundtrack", (int)(length * 1000f), 1, 1000, false);
		master.AddComponent<Master>();
		master.SetActive(true);
		return music;
	}

	protected void Seek (float time) {
		music.time = time;
		Player.Step(0f);
	}

	protected void SeekBeat (float beat) {
		Seek(beat <= 128f ? beat * 60f / 130f : 59.076923f + (beat - 128f) * 60f / 195f);
	}

	protected static Material MaterialOf (ImageEffectBase effect) {
		return (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(effect);
	}

	protected static void Near (double expected, double actual) {
		Assert.Equal(expected, actual, 0.001);
	}

	protected static void Near (Vector3 expected, Vector3 actual) {
		Near(expected.x, actual.x);
		Near(expected.y, actual.y);
		Near(expected.z, actual.z);
	}

	protected static void Near (Quaternion expected, Quaternion actual) {
		Near(expected * new Vector3(0f, 0f, 1f), actual * new Vector3(0f, 0f, 1f));
		Near(expected * new Vector3(0f, 1f, 0f), actual * new Vector3(0f, 1f, 0f));
	}

	protected static void Near (Color expected, Color actual) {
		Near(new Vector3(expected.r, expected.g, expected.b), new Vector3(actual.r, actual.g, actual.b));
		Near(expected.a, actual.a);
	}
}
