/*
 * Passes a tint colour, an intensity and two offset-and-angle pairs to the effect material on each
 * rendered frame, then blits through it.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
public class S02_Overlay : ImageEffectBase {
	public Vector2 offset = Vector2.zero;
	public float angle = 0f;

	public Vector2 offset2 = Vector2.zero;
	public float angle2 = 0f;

	public Color color = Color.white;
	public float intensity = 1f;

	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetColor("_Color", color);
		material.SetFloat("_Intensity", intensity);
		// Each offset pair and its angle are packed into one Vector4 as x, y and z, with w set to
		// 0.
		material.SetVector("_Offset", new Vector4(offset.x, offset.y, angle, 0f));
		material.SetVector("_Offset2", new Vector4(offset2.x, offset2.y, angle2, 0f));
		Graphics.Blit (source, destination, material);
	}
}
