/*
 * Shows the audio clock's time and beat as text while in the editor; in a build, Awake destroys
 * this object's parent.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class DebugDraw : MonoBehaviour {
	void Awake () {
		if(!Application.isEditor) {
			GameObject.Destroy(gameObject.transform.parent.gameObject);
		}
	}

	void Update () {
		GetComponent<Text>().text = "Time: " + AudioTime.time.ToString() + "\n" + "Beat: " + AudioTime.beat.ToString();
	}
}
