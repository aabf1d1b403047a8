/*
 * Places the camera on Z linearly in audio time: startZ at startTime, then moving speed units per
 * second, with X and Y kept.
 */
using UnityEngine;

[ExecuteInEditMode]
public class S02_AnimateCamera : MonoBehaviour {

	[SerializeField] float startTime;
	[SerializeField] float startZ;
	[SerializeField] float speed;
	
	void Update () {
		float t = AudioTime.time - startTime;
		Vector3 pos = transform.position;
		pos.z = startZ + speed * t;
		transform.position = pos;
	}
}
