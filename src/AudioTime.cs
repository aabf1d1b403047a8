/*
 * Turns the Master object's audio playback position into a musical clock, falling back to game
 * time when that object has no AudioSource; the tempo switches from 130 to 195 BPM after part one.
 */
using UnityEngine;

public static class AudioTime {

	public static float time {
		get {
			AudioSource source = Master._instance.GetComponent<AudioSource>();
			if(source != null) {
				return source.time;
			} else {
				return Time.time;
			}
		}
	}

	const float PART1_DURATION = 59.076923f;

	public static float BPM {
		get {
			float t = time;
			if(t > PART1_DURATION) {
				return 195f;
			} else {
				return 130f;
			}
		}
	}

	public static float beat {
		get {
			float t = time;
			if(t > PART1_DURATION) {
				// Part one ends at 59.076923 s × 130 / 60 = 128 beats, so the beat count carries
				// on with no jump.
				return 128f + ((time-PART1_DURATION) * BPM / 60f);
			} else {
				return t * BPM / 60f;
			}
		}
	}

}
