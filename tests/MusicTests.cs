/*
 * Checks the music clock and the scene-level helpers around it: quitting, the warning screens and
 * the debug readout.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MusicTests : SceneTest {

	[Fact]
	public void MusicClockReadsTheSoundtrackAndSwitchesTempo () {
		Music();
		Seek(30f);
		Assert.Equal(30f, AudioTime.time);
		Assert.Equal(130f, AudioTime.BPM);
		Near(65f, AudioTime.beat);
		Seek(59.076923f);
		Assert.Equal(130f, AudioTime.BPM);
		Near(128f, AudioTime.beat);
		// Past beat 128 the tempo is 195, so (60 − 59.076923)·195/60 = 3 beats are added, and 128
		// + 3 = 131.
		Seek(60f);
		Assert.Equal(195f, AudioTime.BPM);
		Near(131f, AudioTime.beat);
	}

	[Fact]
	public void MusicClockFallsBackToGameTimeWithoutAnAudioSource () {
		new GameObject("Master").AddComponent<Master>();
		Player.Step(3f);
		Assert.Equal(3f, AudioTime.time);
		// Without a soundtrack the clock uses game time at 130 BPM: 3·130/60 = 6.5.
		Near(6.5f, AudioTime.beat);
	}

	[Fact]
	public void AutoExitQuitsOnEscapeAndWhenTheSoundtrackStops () {
		Music(1f).gameObject.AddComponent<AutoExit>();
		Player.Step(0.5f);
		Assert.False(Player.quit);
		Player.keys.Add(KeyCode.Escape);
		Player.Step(0.1f);
		Assert.True(Player.quit);
		Player.quit = false;
		Player.keys.Clear();
		// The clip is 1 s long, so by 1.1 s the soundtrack has stopped and the helper quits
		// without a key.
		Player.Step(0.5f);
		Assert.True(Player.quit);
	}

	[Fact]
	public void WarningSceneShowsTwoWarningsThenAsksForLevelOne () {
		WarningScene warning = new GameObject("Warning").AddComponent<WarningScene>();
		warning.w0 = new GameObject("First warning");
		warning.w1 = new GameObject("Second warning");
		Player.Step(10f);
		Assert.True(warning.w0.activeSelf);
		Assert.False(warning.w1.activeSelf);
		Player.Step(15f);
		Assert.False(warning.w0.activeSelf);
		Assert.True(warning.w1.activeSelf);
		Assert.Equal(-1, Player.level);
		// The steps add up to 10, 25 and then 41 s. The level is still −1 at 25 s and is 1 by 41
		// s.
		Player.Step(16f);
		Assert.Equal(1, Player.level);
	}

	static Text DebugText () {
		GameObject canvas = new GameObject("Canvas"), debug = new GameObject("Debug");
		debug.transform.parent = canvas.transform;
		Text text = debug.AddComponent<Text>();
		debug.AddComponent<DebugDraw>();
		return text;
	}

	[Fact]
	public void DebugDrawShowsTimeAndBeatInTheEditorAndRemovesItsParentOutside () {
		Music();
		Text player = DebugText();
		Player.isEditor = true;
		// The first text was made while isEditor was false, so its parent is removed, and only
		// this one shows the readout.
		Text editor = DebugText();
		Seek(30f);
		Assert.False(player.gameObject.activeInHierarchy);
		Assert.Equal("Time: 30\nBeat: 65", editor.text);
	}
}
