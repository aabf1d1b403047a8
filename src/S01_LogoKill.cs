/*
 * Plays a logo exit once audio time reaches startTime. Over duration seconds the object turns by
 * each listed Euler rotation scaled by progress, and in the second half its scale grows per axis.
 * In play mode it then deactivates itself, and that deactivation activates nextLogo.
 */
using UnityEngine;

[SerializeField]
public class S01_LogoKill : MonoBehaviour {
	public Vector3[] rotations = new Vector3[0];
	public Vector3 scale = Vector3.zero;
	public float startTime;
	public float duration = 1f;
	public GameObject nextLogo;

	Quaternion baseRotation;

	Vector3 baseScale;

	/// <summary>
	/// The base pose is captured on every enable, so re-enabling the object restarts the exit from
	/// whatever transform it has at that moment.
	/// </summary>
	void OnEnable () {
		baseScale = transform.localScale;
		baseRotation = transform.rotation;
	}

	void OnDisable () {
		if(nextLogo != null) {
			nextLogo.SetActive(true);
		}
	}
	
	void Update () {
		float t = AudioTime.time - startTime;
		if(t < 0f) {
			return;
		}
		t /= duration;
		if(t > 1f) {
			if(Application.isPlaying) {
				gameObject.SetActive(false);
			}
			return;
		}
		transform.rotation = baseRotation;
		foreach(Vector3 rot in rotations) {
			// Rotations compose in list order, each applied on top of the previous one.
			transform.rotation = transform.rotation * Quaternion.Euler(rot * t);
		}
		// Scaling begins only at the halfway point: progress 0.75 gives t = 0.5, so with scale.x =
		// 2 the X scale becomes double the base.
		t = Mathf.Max((t - 0.5f) * 2f, 0f);
		// Each axis of the base scale grows by its own component of scale.
		transform.localScale = new Vector3(baseScale.x * (scale.x * t + 1), baseScale.y * (scale.y * t + 1), baseScale.z * (scale.z * t + 1));
	}
}
