/*
 * Passes the inspector values for exposure, offset and gamma to the effect material on each
 * rendered frame, then blits the camera image through that material.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
public class ExposureOffsetGamma : ImageEffectBase {
	public float exposure = 1.5f;
	public float offset = 0f;
	public float gamma = 2.2f;

	// Called by the camera to apply the image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetFloat("_Exposure", exposure);
		material.SetFloat("_Offset", offset);
		material.SetFloat("_Gamma", gamma);
		Graphics.Blit (source, destination, material);
	}
}
