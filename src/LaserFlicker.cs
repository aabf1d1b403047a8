/*
 * Each time the whole beat changes, turns each listed laser on with a 10% chance and off
 * otherwise.
 */
using UnityEngine;

public class LaserFlicker : MonoBehaviour {

	float previousBeat;

	[SerializeField] GameObject[] laser = new GameObject[0];

	void Update () {
		float beat = AudioTime.beat;
		if((int)beat != (int)previousBeat) {
			for(int i=0;i<laser.Length;i++) {
				if(Random.Range(0f, 1f) < 0.1f) {
					laser[i].SetActive(true);
				} else {
					laser[i].SetActive(false);
				}
			}
		}
		previousBeat = beat;
	}
}
