/*
 * Cycles stage lights, and after a set beat also the main camera, through beat-stamped moments
 * counted from the whole beat at which this component was enabled. Start collects every light
 * named in any setup into one list. Each Update finds the moments that have passed, gathers the
 * lights they name, switches those on and switches off the rest of the list.
 */
using UnityEngine;

public class GabberShots : MonoBehaviour {

	[System.Serializable]
	struct LightSet {
		public GameObject[] active;
	}

	[System.Serializable]
	struct ActivationMoment {
		public int beat;
		public int light_set;
		public int camera;
	}

	[SerializeField] LightSet[] setups;
	[SerializeField] Transform[] cameras = new Transform[0];
	/// <summary>
	/// Moments are scanned from last to first, so the list is taken as sorted by ascending beat;
	/// once camera cuts begin, the latest passed moment is the one that applies.
	/// </summary>
	[SerializeField] ActivationMoment[] switchBeats = new ActivationMoment[0];
	[SerializeField] bool loop = true;
	int startBeat;

	[SerializeField] int cameraStartBeat = 148;
	
	System.Collections.Generic.List<GameObject> lights = new System.Collections.Generic.List<GameObject>();

	void OnEnable() {
		startBeat = Mathf.FloorToInt(AudioTime.beat);
	}

	// Use this for initialization
	void Start () {
		// Duplicate lights are dropped, so a light shared by several setups is toggled only once
		// per frame.
		foreach(LightSet set in setups) {
			foreach(GameObject go in set.active) {
				if(lights.Contains(go)) continue;
				lights.Add(go);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		System.Collections.Generic.List<GameObject> active = new System.Collections.Generic.List<GameObject>();
		float t = AudioTime.beat - startBeat;
		if(loop) {
			// The loop lasts one beat past the latest moment. With moments at 0, 4 and 8 the cycle
			// is 9 beats long and t wraps from 9 back to 0.
			int maxBeat = 0;
			for(int i=switchBeats.Length-1;i>=0;i--) {
				maxBeat = Mathf.Max(maxBeat, switchBeats[i].beat + 1);
			}
			t = t % maxBeat;
		}
		for(int i=switchBeats.Length-1;i>=0;i--) {
			// Before cameraStartBeat the scan never breaks, so the lights of every passed moment
			// add up. After it, only the latest passed moment's lights and camera apply.
			if(t > switchBeats[i].beat) {
				foreach(GameObject x in setups[switchBeats[i].light_set].active) {
					active.Add(x);
				}
				if(AudioTime.beat > cameraStartBeat) {
					Camera.main.transform.position = cameras[switchBeats[i].camera].position;
					Camera.main.transform.rotation = cameras[switchBeats[i].camera].rotation;
					break;
				}
			}
		}
		// Objects are toggled only when their state differs; with no passed moments, every
		// collected light is switched off.
		for(int i=0;i<lights.Count;i++) {
			if(active.Contains(lights[i])) {
				if(!lights[i].activeSelf)
					lights[i].SetActive(true);
			} else {
				if(lights[i].activeSelf)
					lights[i].SetActive(false);
			}
		}
	}
}
