/*
 * Light intensity falls within each beat from 1.5 on the downbeat to just above 0.5.
 */
using UnityEngine;

public class LightFader : MonoBehaviour {
	
	void Update () {
		float beat = AudioTime.beat;
		float intensity = 1f - (beat - Mathf.Floor(beat));
		GetComponent<Light>().intensity = intensity + 0.5f;
	}
}
