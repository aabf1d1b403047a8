/*
 * Flashes groups of lasers on listed beats. When the beat crosses an entry in a set's ontimes, the
 * set is shown and its material colour fades from full to black over duration beats, after which
 * the set is hidden. OnEnable hides every set first.
 */
using UnityEngine;

public class LaserAnimator : MonoBehaviour {
	
	[System.Serializable]
	public class LaserSet {

		public GameObject set;
		public Material mtl;
		public Color color;

		public float duration;
		public float timeout = 0f;

		public float[] ontimes = new float[0];

	}

	public LaserSet[] sets = new LaserSet[0];

	/// <summary>
	/// The value -1 marks the first frame, which only records the beat so that no crossing is
	/// detected on it.
	/// </summary>
	float previousBeat = -1f;

	void OnEnable () {
		for(int i=0;i<sets.Length;i++) {
			sets[i].set.SetActive(false);
		}
	}
	
	void Update () {
		float beat = AudioTime.beat;
		if(previousBeat == -1f) {
			previousBeat = beat;
			return;
		}
		for(int j=0;j<sets.Length;j++) {
			if(sets[j].timeout > 0f) {
				// Timeout counts beats, so frame seconds are converted by the current BPM: at 130
				// BPM a 1/60 s frame removes about 0.036 beats.
				sets[j].timeout -= Time.deltaTime * AudioTime.BPM / 60f;
				sets[j].mtl.SetColor("_Color", sets[j].color * (sets[j].timeout / sets[j].duration));
				if(sets[j].timeout <= 0f) {	
					sets[j].set.SetActive(false);
				}
			}
			for(int i=0;i<sets[j].ontimes.Length;i++) {
				// Both bounds are strict, so an on-time equal to either frame's beat never
				// triggers.
				if(sets[j].ontimes[i] > previousBeat && sets[j].ontimes[i] < beat) {
					sets[j].set.SetActive(true);
					sets[j].timeout = sets[j].duration;
				}
			}
		}
		previousBeat = beat;
	}
}
