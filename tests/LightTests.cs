/*
 * Checks lights that follow the music clock. A fade-in, a pulse and a swing are sampled at set
 * beats, and a point light follows a colour timeline while it hovers. A shot sequencer switches
 * light sets and moves the main camera. Each test seeks the soundtrack and reads the results after
 * one zero-length step.
 */
using UnityEngine;
using Xunit;

public class LightTests : SceneTest {

	[Fact]
	public void BeatLightsFadeInPulseAndSwing () {
		Music();
		GameObject fadeIn = new GameObject("Fade in");
		Light fading = fadeIn.AddComponent<Light>();
		FadeInLight fade = fadeIn.AddComponent<FadeInLight>();
		fade.start = 4f;
		fade.duration = 8f;
		fade.min = 0.5f;
		fade.max = 2.5f;
		GameObject pulse = new GameObject("Pulse");
		Light pulsing = pulse.AddComponent<Light>();
		pulse.AddComponent<LightFader>();
		Transform swing = new GameObject("Swing").AddComponent<RotateLight>().transform;
		SeekBeat(2f);
		Near(0.5f, fading.intensity);
		// (8.25 − 4) / 8 = 0.53125 of the fade has passed, so the intensity is 0.5 + 0.53125·(2.5
		// − 0.5) = 1.5625.
		SeekBeat(8.25f);
		Near(1.5625f, fading.intensity);
		Near(1.25f, pulsing.intensity);
		// 4π beats is about 12.57, past start + duration = 12, so the fade holds its maximum.
		SeekBeat(4f * Mathf.PI);
		Near(2.5f, fading.intensity);
		Near(Quaternion.Euler(135f, 180f, 0f), swing.rotation);
	}

	[Fact]
	public void Scene1LightsFollowTheColourTimelineAndHover () {
		Music();
		GameObject point = new GameObject("Point light");
		Light light = point.AddComponent<Light>();
		S01_LightColorAtTime timeline = point.AddComponent<S01_LightColorAtTime>();
		Player.Set(timeline, "colors", new[] {
			new { startTime = 0f, fadeDuration = 0f, color = new Color(1f, 0f, 0f) },
			new { startTime = 10f, fadeDuration = 2f, color = new Color(0f, 0f, 1f) }
		});
		S01_Hover_Pointlight hover = point.AddComponent<S01_Hover_Pointlight>();
		Player.Set(hover, "scale", new Vector2(2f, 3f));
		point.transform.position = new Vector3(0f, 0f, 7f);
		Seek(5f);
		Near(new Color(1f, 0f, 0f), light.color);
		// z stays at 7, while at 5 s x and y are sin(5) times the hover scale's x and y.
		Near(new Vector3(Mathf.Sin(5f) * 2f, Mathf.Sin(5f) * 3f, 7f), point.transform.position);
		// At 11 s the fade that starts at 10 s and lasts 2 s is half done, so red and blue each
		// weigh 0.5.
		Seek(11f);
		Near(new Color(0.5f, 0f, 0.5f), light.color);
		Seek(15.25f);
		Near(new Vector3(Mathf.Sin(15.25f + 6.24f) * 2.25f, Mathf.Sin(15.25f - 3.12f) * 3.25f, 7f), point.transform.position);
		Seek(20f);
		Near(new Color(0f, 0f, 1f), light.color);
	}

	[Fact]
	public void GabberShotsSwitchLightSetsInALoopAndCutTheCameraAfterItsStartBeat () {
		Music();
		Transform main = new GameObject("Main camera").AddComponent<Camera>().transform;
		GameObject first = new GameObject("First lights"), second = new GameObject("Second lights");
		Transform shotA = new GameObject("Shot A").transform, shotB = new GameObject("Shot B").transform;
		shotA.position = new Vector3(1f, 0f, 0f);
		shotB.position = new Vector3(2f, 0f, 0f);
		shotB.rotation = Quaternion.Euler(0f, 90f, 0f);
		GameObject gabber = new GameObject("Gabber");
		gabber.SetActive(false);
		GabberShots shots = gabber.AddComponent<GabberShots>();
		Player.Set(shots, "setups", new[] { new { active = new[] { first } }, new { active = new[] { second } } });
		Player.Set(shots, "cameras", new[] { shotA, shotB });
		Player.Set(shots, "switchBeats", new[] { new { beat = 0, light_set = 0, camera = 0 }, new { beat = 2, light_set = 1, camera = 1 } });
		gabber.SetActive(true);
		SeekBeat(1.5f);
		Assert.True(first.activeSelf);
		Assert.False(second.activeSelf);
		SeekBeat(2.5f);
		// At beat 2.5 the second set has come on without the first going off, and the main camera
		// has not moved yet.
		Assert.True(first.activeSelf);
		Assert.True(second.activeSelf);
		Near(Vector3.zero, main.position);
		// Far into the song the two switches keep alternating, and now the main camera copies the
		// position and rotation of the chosen shot.
		SeekBeat(149.5f);
		Assert.False(first.activeSelf);
		Assert.True(second.activeSelf);
		Near(shotB.position, main.position);
		Near(shotB.rotation, main.rotation);
		SeekBeat(151.5f);
		Assert.True(first.activeSelf);
		Assert.False(second.activeSelf);
		Near(shotA.position, main.position);
	}
}
