/*
 * Checks that camera screen effects write the right values into their materials, which MaterialOf
 * reads after Seek or Player.Step has run a frame. The curtain test plays the soundtrack and
 * samples at several times, so the curtains follow the music clock. The colour test runs one frame
 * without music and checks that plain fields reach the shader.
 */
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest {

	[Fact]
	public void CurtainsOpenWithTheMusicAreSetByHandAndCloseFromTheOutro () {
		Music();
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		Curtain curtain = camera.AddComponent<Curtain>();
		Curtain1 byHand = camera.AddComponent<Curtain1>();
		byHand.open = 0.3f;
		byHand.arc = 0.1f;
		CurtainOutro outro = camera.AddComponent<CurtainOutro>();
		// At 6.5 s the expected curtain values fit _Open = t/13 − 0.1 = 0.5 − 0.1 = 0.4 and _Arc =
		// sin(t/13)·0.15. The same _Open rule gives 30/13 − 0.1 at 30 s, and the arc is expected
		// to be 0 from 13 s on.
		Seek(6.5f);
		Near(0.4f, MaterialOf(curtain).GetFloat("_Open"));
		Near(Mathf.Sin(0.5f) * 0.15f, MaterialOf(curtain).GetFloat("_Arc"));
		// Curtain1 passes its hand-set fields through unchanged, so these compare exactly rather
		// than within a tolerance.
		Assert.Equal(0.3f, MaterialOf(byHand).GetFloat("_Open"));
		Assert.Equal(0.1f, MaterialOf(byHand).GetFloat("_Arc"));
		Near(1.1f, MaterialOf(outro).GetFloat("_Open"));
		Near(0.15f, MaterialOf(outro).GetFloat("_Arc"));
		Seek(13f);
		Near(0f, MaterialOf(curtain).GetFloat("_Arc"));
		Seek(30f);
		Near(30f / 13f - 0.1f, MaterialOf(curtain).GetFloat("_Open"));
		Near(0f, MaterialOf(curtain).GetFloat("_Arc"));
		Seek(182.5f);
		Near(0.6f, MaterialOf(outro).GetFloat("_Open"));
		Near(0.15f - Mathf.Sin(0.5f) * 0.15f, MaterialOf(outro).GetFloat("_Arc"));
	}

	[Fact]
	public void ColourEffectsHandTheirFieldsToTheShader () {
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		ExposureOffsetGamma exposure = camera.AddComponent<ExposureOffsetGamma>();
		exposure.offset = 0.2f;
		FadeColor fade = camera.AddComponent<FadeColor>();
		fade.color = new Color(1f, 0f, 0f);
		fade.amount = 0.5f;
		S02_Overlay overlay = camera.AddComponent<S02_Overlay>();
		overlay.offset = new Vector2(1f, 2f);
		overlay.angle = 3f;
		overlay.offset2 = new Vector2(4f, 5f);
		overlay.angle2 = 6f;
		overlay.intensity = 0.7f;
		Player.Step(0f);
		// Exposure and gamma are not set in this test, so 1.5 and 2.2 are the component's own
		// defaults.
		Assert.Equal(1.5f, MaterialOf(exposure).GetFloat("_Exposure"));
		Assert.Equal(0.2f, MaterialOf(exposure).GetFloat("_Offset"));
		Assert.Equal(2.2f, MaterialOf(exposure).GetFloat("_Gamma"));
		Near(new Color(1f, 0f, 0f), MaterialOf(fade).GetColor("_Color"));
		Assert.Equal(0.5f, MaterialOf(fade).GetFloat("_Amount"));
		Near(Color.white, MaterialOf(overlay).GetColor("_Color"));
		Assert.Equal(0.7f, MaterialOf(overlay).GetFloat("_Intensity"));
		// Each Vector2 offset and its angle are packed into one Vector4 as (x, y, angle, 0).
		Assert.Equal(new Vector4(1f, 2f, 3f, 0f), MaterialOf(overlay).GetVector("_Offset"));
		Assert.Equal(new Vector4(4f, 5f, 6f, 0f), MaterialOf(overlay).GetVector("_Offset2"));
	}
}
