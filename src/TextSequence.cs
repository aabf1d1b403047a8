using UnityEngine;

[ExecuteInEditMode]
public class TextSequence : MonoBehaviour {
		
	[SerializeField]
	float startBeat;

	[SerializeField]
	GameObject[] activationSequence = new GameObject[0];


	/// <summary>
	/// All entries start hidden; outside play mode this also resets the preview when time lies out
	/// of range.
	/// </summary>
	void Awake () {
		for(int i=0;i<activationSequence.Length;i++) {
			activationSequence[i].SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
		float t = AudioTime.beat - startBeat;
		if(t < 0f) {
			if(Application.isPlaying) {
				return;
			}
			Awake();
			return;
		}
		// One object per beat after startBeat; when each new one appears, the one before it is
		// hidden.
		int activeIndex = (int)Mathf.Floor(t);
		if(activeIndex >= activationSequence.Length) {
			if(Application.isPlaying) {
				// When play mode passes the end of the sequence, its whole object is switched off,
				// so the last item stays as it was.
				gameObject.SetActive(false);
			} else {
				Awake();
			}
			return;
		}
		for(int i=0;i<activationSequence.Length;i++) {
			if(i == activeIndex) {
				if(i > 0) {
					activationSequence[i-1].SetActive(false);
				}
				activationSequence[i].SetActive(true);
				
			}
		}
	}
}
