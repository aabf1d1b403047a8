/*
 * When this component is disabled, destroys the game object of every active S03_Laser in the
 * scene.
 */
using UnityEngine;

public class LaserCleanup : MonoBehaviour {

	void OnDisable () {
		foreach(var x in FindObjectsOfType<S03_Laser>()) {
			GameObject.Destroy(x.gameObject);
		}	
	}

	
}
