using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
public class FadeColor : ImageEffectBase {

	public Color color;
	public float amount;

	// Called by the camera to apply the image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetColor("_Color", color);
		material.SetFloat("_Amount", amount);
		Graphics.Blit (source, destination, material);
	}
}
