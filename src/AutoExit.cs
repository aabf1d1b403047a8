/*
 * Quits the application when Escape is held or when this object's AudioSource is no longer
 * playing, checked every frame.
 */
using UnityEngine;

public class AutoExit : MonoBehaviour {

	void Awake () {
		if(Application.isEditor && Application.isPlaying) {
			AudioSource source = GetComponent<AudioSource>();
		}
	}

	void Update () {
		if(Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}
		if(!GetComponent<AudioSource>().isPlaying) {
			Application.Quit();
		}
	}
}
