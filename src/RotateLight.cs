/*
 * Swings the light's X angle between 45° and 135° on a sine of beats since the component was
 * enabled, with a period of about 50 beats.
 */
using UnityEngine;

public class RotateLight : MonoBehaviour {

	float startTime;

	void OnEnable () {
		startTime = AudioTime.beat;
	}

	void Update () {
		float x = Mathf.Sin((AudioTime.beat-startTime) * 0.25f / 2f) * 0.25f + 0.5f;
		transform.rotation = Quaternion.Euler(new Vector3(x * 180f, 180f, 0f));
	}
}
