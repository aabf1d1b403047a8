/*
 * Checks scene objects whose animation follows the beat: a swinging backdrop, an eased shatter
 * value, a mesh that grows by beat, and a noise helper that snaps between positions. Further tests
 * cover the scene-6 manager, a text sequence and a horse entrance. Most tests seek to set beats
 * and compare transforms, active flags or material values. Random parts are checked by range, or
 * by staying the same within a beat, with the seed set in SceneTest's constructor.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneObjectTests : SceneTest {

	[Fact]
	public void BackdropSwingsWithTheBeatAndRampsItsLinePower () {
		Music();
		Material material = new Material(null);
		BackdropAnimation backdrop = new GameObject("Backdrop").AddComponent<BackdropAnimation>();
		Player.Set(backdrop, "material", material);
		SeekBeat(4f * Mathf.PI);
		Near(Quaternion.Euler(35f, 261.7805f, -0.3f), backdrop.transform.rotation);
		Near(4f * Mathf.PI - 12f + 0.5f, material.GetFloat("_LinePower"));
	}

	[Fact]
	public void HorseShatterEasesItsAnimTimeBetweenTwoBeats () {
		Music();
		HorseShatter horse = new GameObject("Horse").AddComponent<HorseShatter>();
		horse.material = new Material(null);
		horse.startTime = 4f;
		horse.endTime = 8f;
		horse.startValue = 1f;
		horse.endValue = 3f;
		SeekBeat(2f);
		Near(1f, horse.material.GetFloat("_AnimTime"));
		SeekBeat(6f);
		// Halfway in time (beat 6 of 4 to 8) gives 1.5, not 2. Progress 0.5 squared is 0.25, and 1
		// + 0.25·(3 − 1) = 1.5.
		Near(1.5f, horse.material.GetFloat("_AnimTime"));
		SeekBeat(10f);
		Near(3f, horse.material.GetFloat("_AnimTime"));
	}

	[Theory]
	[InlineData(typeof(MeshGenerator), "0 1 2 0 2 3 0 3 4")]
	[InlineData(typeof(MeshGenerator1), "0 1 2 0 2 3 0 3 4")]
	[InlineData(typeof(MeshGenerator_Broken), "0 1 2 0 2 3 1 2 3 0 3 4 2 3 4")]
	public void MeshGrowsAVertexOnEachBeatOfABarsFirstHalf (Type type, string triangles) {
		Music();
		GameObject fan = new GameObject("Fan");
		fan.AddComponent(type);
		// Small steps of 1/30 s let the mesh see each beat. Until beat 5, no mesh has been built.
		while(AudioTime.beat < 9.5f) {
			Player.Step(1f / 30f);
			if(AudioTime.beat < 5f) Assert.Null(fan.GetComponent<MeshFilter>().mesh);
		}
		Mesh mesh = fan.GetComponent<MeshFilter>().mesh;
		Assert.Equal(5, mesh.vertices.Length);
		Assert.Equal(5, mesh.colors.Length);
		Assert.Equal(5, mesh.uv.Length);
		// The triangles form a fan around vertex 0. MeshGenerator_Broken's expected list also has
		// 1 2 3 and 2 3 4, which do not use vertex 0.
		Assert.Equal(triangles, string.Join(" ", mesh.triangles));
		Near(new Color(0.5f, 0.5f, 0.5f), mesh.colors[0]);
	}

	[Fact]
	public void NoiseSnapsEachBeatAndFeedsTheTargetsMaterial () {
		Music();
		GameObject target = new GameObject("Target");
		Material material = new Material(null);
		target.AddComponent<MeshRenderer>().sharedMaterial = material;
		NoiseHelper noise = new GameObject("Noise").AddComponent<NoiseHelper>();
		noise.target = target;
		noise.radius = 2f;
		noise.strength = 1f;
		noise.endStrength = 3f;
		noise.endNoiseStrength = 4f;
		noise.noise = true;
		noise.endTime = 10f;
		noise.snapPositions = Enumerable.Range(0, 4).Select(i => new Vector3(i * 100f, 0f, 0f)).ToArray();
		// At 5 s, half of endTime, the amount is halfway from strength 1 to endStrength 3, and the
		// random amount is half of endNoiseStrength 4, both 2.
		Seek(5f);
		Near(2f, material.GetFloat("_Radius"));
		Near(2f, material.GetFloat("_Amount"));
		Near(2f, material.GetFloat("_RandomAmount"));
		Assert.Equal(1f, material.GetFloat("_Noise"));
		Assert.Equal(0f, material.GetFloat("_Animated"));
		Assert.Equal((Vector4)noise.transform.position, material.GetVector("_Dir"));
		var snaps = Enumerable.Range(12, 8).Select(beat => {
			SeekBeat(beat + 0.2f);
			// The snap positions sit 100 apart on x, so x/100 rounded to the nearest whole number
			// gives the index of the nearest snap.
			float snap = Mathf.Floor(noise.transform.position.x / 100f + 0.5f);
			SeekBeat(beat + 0.8f);
			Assert.Equal(snap, Mathf.Floor(noise.transform.position.x / 100f + 0.5f));
			Assert.InRange(noise.transform.position.x - snap * 100f, -0.1f, 0.1f);
			return snap;
		}).ToArray();
		// Over eight beats the snap must change at least once, while within each beat it stays on
		// one snap, within 0.1.
		Assert.True(snaps.Distinct().Count() > 1);
	}

	[Fact]
	public void S06ManagerBobsQuadsShowsTrianglesFadesNoiseShakesAndCycles () {
		Music();
		Transform main = new GameObject("Main camera").AddComponent<Camera>().transform;
		GameObject[] quads = { new GameObject("Quad 0"), new GameObject("Quad 1") };
		GameObject[] horses = { new GameObject("Horse 0"), new GameObject("Horse 1"), new GameObject("Horse 2") };
		GameObject triangles = new GameObject("Triangles");
		Material noise = new Material(null);
		GameObject scene = new GameObject("S06");
		scene.SetActive(false);
		S06Manager manager = scene.AddComponent<S06Manager>();
		Player.Set(manager, "sineMaxSize", 1f);
		Player.Set(manager, "sineFadeInDuration", 4f);
		Player.Set(manager, "quads", quads);
		Player.Set(manager, "marvinPaardenStartBeat", 20f);
		Player.Set(manager, "marvinPaardenEachDuration", 1.5f);
		Player.Set(manager, "marvinPaarden", horses);
		Player.Set(manager, "triangles", new[] { new { triangles = triangles, startBeat = 2f, endBeat = 4f } });
		Player.Set(manager, "noiseFadeEndBeat", 10f);
		Player.Set(manager, "noiseStrengthTarget", 1f);
		Player.Set(manager, "noiseMaterial", noise);
		Player.Set(manager, "cameraShakeStartBeat", 100f);
		Player.Set(manager, "cameraShakeAmount", 5f);
		scene.SetActive(true);
		SeekBeat(3f);
		Assert.All(horses, h => Assert.False(h.activeSelf));
		Assert.True(triangles.activeSelf);
		Assert.All(quads, q => Assert.InRange(q.transform.position.y, 2.62f - 0.75f, 2.62f + 0.75f));
		Assert.NotEqual(quads[0].transform.position.y, quads[1].transform.position.y);
		// At beat 3 of a noise fade that ends at beat 10, (3/10)² = 0.09, so the fade is squared.
		Near(0.09f, noise.GetFloat("_RandomAmount"));
		Player.Step(0.1f);
		// Before cameraShakeStartBeat the main camera is left unrotated.
		Near(Quaternion.Euler(0f, 0f, 0f), main.rotation);
		SeekBeat(5f);
		Assert.False(triangles.activeSelf);
		SeekBeat(24.2f);
		// (24.2 − 20)/1.5 = 2.8 puts the third horse on, and the quads are off once the horses
		// begin. At beat 25.5 the value is 3.67, which wraps back to the first horse.
		Assert.Equal(new[] { false, false, true }, horses.Select(h => h.activeSelf));
		Assert.All(quads, q => Assert.False(q.activeSelf));
		SeekBeat(25.5f);
		Assert.Equal(new[] { true, false, false }, horses.Select(h => h.activeSelf));
		SeekBeat(101f);
		Player.Step(1f);
		// Past beat 100 the camera shakes. A w below 1 shows a rotation, and a w above 0.99 keeps
		// it small.
		Assert.InRange(main.rotation.w, 0.99f, 0.99999f);
	}

	[Fact]
	public void TextSequenceShowsOneObjectABeatThenSwitchesItselfOffOrResetsInTheEditor () {
		Music();
		GameObject[] items = { new GameObject("One"), new GameObject("Two"), new GameObject("Three") };
		GameObject text = new GameObject("Text");
		text.SetActive(false);
		TextSequence sequence = text.AddComponent<TextSequence>();
		Player.Set(sequence, "startBeat", 2f);
		Player.Set(sequence, "activationSequence", items);
		text.SetActive(true);
		Func<bool[]> shown = () => items.Select(i => i.activeSelf).ToArray();
		SeekBeat(1f);
		Assert.Equal(new[] { false, false, false }, shown());
		// From startBeat 2 one item shows per beat, so beat 2.5 shows the first item and 3.5 the
		// second.
		SeekBeat(2.5f);
		Assert.Equal(new[] { true, false, false }, shown());
		SeekBeat(3.5f);
		Assert.Equal(new[] { false, true, false }, shown());
		// Once the third item's beat ends at 5, the sequence switches its own object off during
		// play.
		SeekBeat(5.5f);
		Assert.False(text.activeSelf);

		// With isPlaying false the object stays on, and at beat 5.5 all items are off again.
		Player.isPlaying = false;
		text.SetActive(true);
		SeekBeat(1f);
		Assert.Equal(new[] { false, false, false }, shown());
		SeekBeat(4.5f);
		Assert.Equal(new[] { false, false, true }, shown());
		SeekBeat(5.5f);
		Assert.True(text.activeSelf);
		Assert.Equal(new[] { false, false, false }, shown());
	}

	[Fact]
	public void HorseIsHiddenOnEnableAndShownAfterItsStartBeat () {
		Music();
		GameObject horse = new GameObject("Horse");
		horse.AddComponent<paardHeadbanger>();
		GameObject entrance = new GameObject("Entrance");
		entrance.SetActive(false);
		activatepaard activate = entrance.AddComponent<activatepaard>();
		activate.startBeat = 8;
		activate.paard = horse;
		entrance.SetActive(true);
		// Enabling the entrance hides the horse at once, before beat 8.
		Assert.False(horse.activeSelf);
		SeekBeat(7.5f);
		Assert.False(horse.activeSelf);
		SeekBeat(8.5f);
		Assert.True(horse.activeSelf);
	}
}
