/*
 * Drives the material's _AnimTime from startValue to endValue between two beats; progress is
 * squared, so the change starts slowly and speeds up.
 */
using UnityEngine;

public class HorseShatter : MonoBehaviour {

	public float startTime;
	public float endTime;
	public float startValue;
	public float endValue;
	public Material material;

	void Update () {
		float t = Mathf.Clamp01((AudioTime.beat - startTime) / (endTime - startTime));
		t = t * t;
		material.SetFloat("_AnimTime", t * (endValue - startValue) + startValue);
	}
}
