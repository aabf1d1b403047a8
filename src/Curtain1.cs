/*
 * Applies the same curtain material as Curtain, but with _Open and _Arc taken from inspector
 * values instead of the audio clock.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
public class Curtain1 : ImageEffectBase {
	public float open = 0.5f;
	public float arc;

	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetFloat("_Open", open);
		material.SetFloat("_Arc", arc);
		Graphics.Blit (source, destination, material);
	}
}
