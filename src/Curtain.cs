/*
 * Opens a curtain over the first seconds of audio by feeding time-driven _Open and _Arc values to
 * the effect material.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
public class Curtain : ImageEffectBase {
	
	private float open = 0.5f;
	private float arc = 0f;

	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		open = AudioTime.time / 13f - 0.1f;
		// Arc rises from 0 at about 1 s to a 0.15 peak near 4.3 s; once the angle passes π the
		// sine is negative, so the value stays 0.
		arc = Mathf.Max(0, Mathf.Sin(Mathf.Min(AudioTime.time / 6.5f * Mathf.PI - 0.5f, Mathf.PI * 2f))) * 0.15f;
		material.SetFloat("_Open", open);
		material.SetFloat("_Arc", arc);
		Graphics.Blit (source, destination, material);
	}
}
