/*
 * Checks logo, bar and camera animations that follow the soundtrack time in seconds, by seeking
 * and then reading transforms or a material vector.
 */
using UnityEngine;
using Xunit;

public class LogoTests : SceneTest {

	[Fact]
	public void AnimateLogoSendsTheFadeVectorToItsMaterials () {
		Music();
		Material material = new Material(null);
		S01_AnimateLogo logo = new GameObject("Logo").AddComponent<S01_AnimateLogo>();
		Player.Set(logo, "offset", 2f);
		Player.Set(logo, "fade_scale", 0.5f);
		Player.Set(logo, "anim_scale", 3f);
		Player.Set(logo, "targets", new[] { material });
		// At 4 s the fade vector fits ((t − offset)·fade_scale, t·anim_scale) = ((4 − 2)·0.5, 4·3)
		// = (1, 12).
		Seek(4f);
		Vector4 fade = material.GetVector("_Fade");
		Near(new Vector3(1f, 12f, 0f), new Vector3(fade.x, fade.y, fade.z));
	}

	[Fact]
	public void LogoKillSpinsKeepsItsScaleThenGrowsAndHandsOn () {
		Music();
		GameObject next = new GameObject("Next logo");
		next.SetActive(false);
		GameObject logo = new GameObject("Logo");
		logo.transform.localScale = new Vector3(1f, 2f, 3f);
		S01_LogoKill kill = logo.AddComponent<S01_LogoKill>();
		kill.startTime = 10f;
		kill.duration = 2f;
		kill.rotations = new[] { new Vector3(0f, 90f, 0f) };
		kill.scale = new Vector3(1f, 1f, 1f);
		kill.nextLogo = next;
		// Half a second into a 2 s kill is a quarter of the way, so the 90° turn stands at 22.5°.
		// The scale stays untouched until the end.
		Seek(10.5f);
		Near(new Vector3(1f, 2f, 3f), logo.transform.localScale);
		Near(Quaternion.Euler(0f, 22.5f, 0f), logo.transform.rotation);
		Seek(12f);
		Near(new Vector3(2f, 4f, 6f), logo.transform.localScale);
		Near(Quaternion.Euler(0f, 90f, 0f), logo.transform.rotation);
		Assert.False(next.activeSelf);
		Seek(12.5f);
		Assert.False(logo.activeSelf);
		Assert.True(next.activeSelf);
	}

	[Fact]
	public void BarsSweepHoldTurnAndEnd () {
		Music();
		S01_VBars_Animation bars = new GameObject("Bars").AddComponent<S01_VBars_Animation>();
		bars.startTime = 2f;
		Seek(1f);
		Near(new Vector3(-10f, 0f, -300f), bars.transform.position);
		Seek(2.5f);
		Near(new Vector3(0f, 0f, -300f), bars.transform.position);
		// Quaternion.Euler takes degrees, so this is a turn of about 1.57°, not 90°.
		Near(Quaternion.Euler(0f, 0.5f * Mathf.PI, 0f), bars.transform.rotation);
		Seek(3.5f);
		Near(10f, bars.transform.position.x);
		Seek(4.25f);
		Near(-5f, bars.transform.position.x);
		Seek(11f);
		Assert.False(bars.gameObject.activeSelf);
	}

	[Fact]
	public void CameraDollyMovesZWithTime () {
		Music();
		S02_AnimateCamera dolly = new GameObject("Camera").AddComponent<S02_AnimateCamera>();
		dolly.transform.position = new Vector3(1f, 2f, 0f);
		Player.Set(dolly, "startTime", 10f);
		Player.Set(dolly, "startZ", 5f);
		Player.Set(dolly, "speed", 2f);
		// Two seconds after startTime at speed 2 moves z from 5 to 9, while x and y keep their
		// values.
		Seek(12f);
		Near(new Vector3(1f, 2f, 9f), dolly.transform.position);
	}
}
