/*
 * Animates one segment of a bouncing laser. Init raycasts forward to find the segment's end point
 * and surface normal. Update grows the beam from start to end, holds it at full length, spawns a
 * reflected copy from the prefab at the hit point, then shrinks the beam into its end and destroys
 * it. Each copy's hold inherits its parent's length plus the parent's hold, so later bounces
 * linger longer.
 */
using UnityEngine;

public static class Utilities {
	/// <summary>
	/// Walks the hierarchy breadth-first, using the list as a queue, and sets enabled on every T
	/// renderer it finds, the root included.
	/// </summary>
	public static void EnableRendererRecursively<T>(GameObject target, bool state = true) where T : Renderer {
		System.Collections.Generic.List<Transform> toProcess = new System.Collections.Generic.List<Transform>();
		toProcess.Add(target.transform);
		while(toProcess.Count>0) {
			Transform t = toProcess[0];
			for(int i=0;i<t.childCount;i++) {
				toProcess.Add(t.GetChild(i));
			}
			T c = t.GetComponent<T>();
			if(c != null) {
				c.enabled = state;
			}
			toProcess.RemoveAt(0);
		}
	}
}

public class S02_Laser : MonoBehaviour {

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
	/// <summary>
	/// Records whether the reflected copy has been spawned; Update declares a local with the same
	/// name, so it must write through this.next.
	/// </summary>
	bool next;
	/// <summary>
	/// Length stays zero until Init runs, which lets Update call Init on the first frame for beams
	/// placed in the scene.
	/// </summary>
	float length;
	float alive;
	
	Vector3 normal;

	[SerializeField]
	float startBeat = 0f;

	public void Init() {
		start = transform.position;
		RaycastHit hit;
		// The ray starts 0.01 units ahead of the beam so that it begins clear of the surface the
		// beam was spawned against.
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
		// Alive counts seconds only from startBeat on, so d is the distance travelled at speed
		// units per second.
		alive += Time.deltaTime;
		float d = alive * speed;
		bool rev = false;
		if(d > length) {
			if(!next) {
				Vector3 dir = Vector3.Reflect(transform.forward, normal);
				GameObject next = (GameObject)Instantiate(prefab, end - transform.forward * 0.01f, Quaternion.LookRotation(dir));
				// The child's hold is the parent's length plus the parent's hold: a 4-unit beam
				// with a hold of 1 gives its bounce a _idlesize of 5.
				next.GetComponent<S02_Laser>()._idlesize = length + _idlesize;
				next.GetComponent<S02_Laser>().Init();
				this.next = true;
			}
			// Phases are measured in units of length: the beam grows until d = length, holds until
			// (1+_idlesize)·length, shrinks until (2+_idlesize)·length, then is destroyed. With
			// length 4 and a hold of 1, it grows to 4, holds to 8 and shrinks to 12.
			if(d > length*(2+_idlesize)) {
				GameObject.Destroy(gameObject);
				return;
			} else if(d > length*(1+_idlesize)) {
				// This maps the shrink phase back onto 0..length: in the example, d = 10 gives 4 −
				// (10 − 8) = 2, half the beam anchored at end.
				d = length - (d - length*(1+_idlesize));
				rev = true;
			} else {
				transform.position = (start + end) * 0.5f;
				s.z = length * 0.25f;
				transform.localScale = s;
				return;
			}
		}
		// Tip is half the drawn span, so the object's centre sits midway between the anchored
		// point and the moving tip.
		Vector3 tip = (end - start) * 0.5f * (d / length);
		if(rev) {
			transform.position = end - tip;
		} else {
			transform.position = start + tip;
		}

		// The scale factor of 0.25 must match the hold pose above so the length stays
		// continuous.
		s.z = d * 0.25f;
		transform.localScale = s;
	}
}
