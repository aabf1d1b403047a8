using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
public class CurtainOutro : ImageEffectBase {
	
	private float open = 0.5f;
	private float arc = 0f;

	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Curtain closes from 180 s of music time onward; before that open stays at -0.1 and the
		// material receives 1.1.
		float t = Mathf.Max(AudioTime.time - 180f, 0f);
		open = t / 5f - 0.1f;
		// Arc is the inverse of the intro's hump: it holds 0.15 before 180 s, then dips from 0.15 on a
		// 2.5 s time base.
		arc = 0.15f - Mathf.Max(0, Mathf.Sin(Mathf.Min(t / 2.5f * Mathf.PI - 0.5f, Mathf.PI * 2f))) * 0.15f;
		material.SetFloat("_Open", 1 - open);
		material.SetFloat("_Arc", arc);
		Graphics.Blit (source, destination, material);
	}
}
