/*
 * Swings the backdrop ±35° about X on a slow sine of the beat and sets the material's _LinePower
 * to run from 0.5 to 1.5 within each beat.
 */
using UnityEngine;

public class BackdropAnimation : MonoBehaviour {

	[SerializeField] Material material;

	void Update () {
		transform.rotation = Quaternion.Euler(new Vector3(Mathf.Sin(AudioTime.beat * 0.125f) * 35f, 261.7805f, -0.3f));
		material.SetFloat("_LinePower", AudioTime.beat - (int)(AudioTime.beat) + 0.5f);
	}
}
