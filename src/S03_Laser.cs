/*
 * Drives one segment of a bouncing laser in the same way as S02_Laser: raycast to the end point,
 * grow, hold, spawn a reflected S03_Laser copy, shrink into the end, then destroy.
 */
using UnityEngine;

public class S03_Laser : MonoBehaviour {

	[SerializeField]
	float speed = 0f;

	[SerializeField]
	float idlesize = 0f;

	[SerializeField]
	GameObject prefab;
	Vector3 start;
	Vector3 end;
	[HideInInspector]
	public float _idlesize;
	bool next;
	/// <summary>
	/// Length is zero until Init runs, which lets Update call Init itself on the first frame for
	/// beams placed in the scene.
	/// </summary>
	float length;
	float alive;
	
	Vector3 normal;

	[SerializeField]
	float startBeat = 0f;

	public void Init() {
		start = transform.position;
		RaycastHit hit;
		if(!Physics.Raycast(start + transform.forward*0.01f, transform.forward, out hit)) {
			GameObject.Destroy(gameObject);
		}
		end = hit.point;
		normal = hit.normal;
		length = Vector3.Distance(end, start);
	}

	void Update () {
		Vector3 s = transform.localScale;
		if(length == 0f) {
			// A scene-placed beam holds for its own idlesize; bounced beams get theirs from Init's caller.
			_idlesize = idlesize;
			Init();
		}
		if(AudioTime.beat < startBeat) {
			s.z = 0f;
			transform.localScale = s;
			return;
		}
		alive += Time.deltaTime;
		float d = alive * speed;
		bool rev = false;
		if(d > length) {
			if(!next) {
				Vector3 dir = Vector3.Reflect(transform.forward, normal);
				// The copy is placed 0.01 units back from the hit point so that its own raycast
				// starts in front of the surface.
				GameObject next = (GameObject)Instantiate(prefab, end - transform.forward * 0.01f, Quaternion.LookRotation(dir));
				next.GetComponent<S03_Laser>()._idlesize = length + _idlesize;
				next.GetComponent<S03_Laser>().Init();
				this.next = true;
			}
			// With length 4 and a hold of 1, the beam grows until d = 4, holds until 8, shrinks
			// until 12 and is then destroyed.
			if(d > length*(2+_idlesize)) {
				GameObject.Destroy(gameObject);
				return;
			} else if(d > length*(1+_idlesize)) {
				d = length - (d - length*(1+_idlesize));
				rev = true;
			} else {
				transform.position = (start + end) * 0.5f;
				s.z = length * 0.25f;
				transform.localScale = s;
				return;
			}
		}
		Vector3 tip = (end - start) * 0.5f * (d / length);
		if(rev) {
			transform.position = end - tip;
		} else {
			transform.position = start + tip;
		}

		// Scale z of d·0.25 matches the hold pose's length·0.25, so the beam's length stays
		// continuous between phases.
		s.z = d * 0.25f;
		transform.localScale = s;
	}
}
