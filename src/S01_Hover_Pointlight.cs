/*
 * Moves the light along a path whose X and Y are each a sine of audio time; Z is left as it was.
 */
using UnityEngine;

[ExecuteInEditMode]
public class S01_Hover_Pointlight : MonoBehaviour {

	[SerializeField]
	Vector2 scale = Vector2.one;
	[SerializeField]
	Vector2 timeScale = Vector2.one;

	void Update () {
		Vector3 pos = transform.position;
		// From 15 to 15.5 s the X phase advances by up to 12.48 and the Y phase retreats by up to
		// 6.24, while both amplitudes grow by up to 0.5; afterwards the plain path resumes.
		if(AudioTime.time > 15f && AudioTime.time <= 15.5f) {
			float t = (AudioTime.time - 15f) / 0.5f;
			pos.x = Mathf.Sin(AudioTime.time * timeScale.x + t * 12.48f) * (scale.x + t * 0.5f);
			pos.y = Mathf.Sin(AudioTime.time * timeScale.y - t * 6.24f) * (scale.y + t*0.5f);
		} else {
			pos.x = Mathf.Sin(AudioTime.time * timeScale.x) * scale.x;
			pos.y = Mathf.Sin(AudioTime.time * timeScale.y) * scale.y;
		}
		transform.position = pos;
	}
}
