/*
 * Raises this light's intensity linearly from min to max over duration beats, starting at beat
 * start and clamped at both ends.
 */
using UnityEngine;

public class FadeInLight : MonoBehaviour {

	public float start;
	public float duration;
	public float min;
	public float max;

	void Update () {
		float t = Mathf.Clamp01((AudioTime.beat - start) / duration);
		GetComponent<Light>().intensity = (max - min) * t + min;
	}
}
