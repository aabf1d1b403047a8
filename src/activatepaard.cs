/*
 * Hides paard on enable and shows it once the beat passes startBeat.
 */
using UnityEngine;

public class activatepaard : MonoBehaviour {
	
	public int startBeat;
	public GameObject paard;
	
	void OnEnable () {
		paard.SetActive(false);
	}

	void Update () {
		if(AudioTime.beat > startBeat) {
			paard.SetActive(true);
		}
	}
}
