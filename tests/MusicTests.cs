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
		Seek(60f);
		Assert.Equal(195f, AudioTime.BPM);
		Near(131f, AudioTime.beat);
		Player.Step(0.5f);
		Near(60.5f, AudioTime.time);
	}

	[Fact]
	public void MusicClockFallsBackToGameTimeWithoutAnAudioSource () {
		new GameObject("Master").AddComponent<Master>();
		Player.Step(3f);
		Assert.Equal(3f, AudioTime.time);
		Near(6.5f, AudioTime.beat);
	}
}
