/*
 * Sweeps the bars from left to right on a repeating cycle after startTime while spinning them
 * about Y; in play mode the object deactivates once time passes endTime.
 */
using UnityEngine;

[ExecuteInEditMode]
public class S01_VBars_Animation : MonoBehaviour {

	public float startTime;
	public float left = -10f;
	public float right = 10f;
	public float rotatesSpeed = 1f;

	public float endTime = 10f;

	public float loopDuration = 1f;
	public float cyclePadding = 1f;
	
	/// <summary>
	/// A single fixed Z value shared by every bar instance.
	/// </summary>
	static float depth = -300f;

	void Update () {
		
		if(AudioTime.time > endTime) {
			if(Application.isPlaying) {
				gameObject.SetActive(false);
			}
			return;
		}

		float x = left;
		float t = 0f;
		if(AudioTime.time > startTime) {
			// Each cycle lasts loopDuration + cyclePadding seconds: the bars cross in
			// loopDuration, then hold at right. With 1 and 1, at 1.5 s into a cycle t clamps to 1.
			t = Mathf.Min(((AudioTime.time - startTime) % (loopDuration + cyclePadding)) / loopDuration, 1f);
			
			x += (right - left) * t;
		}
		transform.position = new Vector3(x, 0f, depth);

		// The angle is in degrees, so rotatesSpeed 1 turns the bars about 3.14° per second.
		transform.rotation = Quaternion.Euler(0f, (AudioTime.time - startTime) * rotatesSpeed * Mathf.PI, 0f);
	}

}
