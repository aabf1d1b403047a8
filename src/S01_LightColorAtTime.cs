/*
 * Sets the light colour from a time-keyed list, blending from the previous entry's colour to the
 * most recently started entry's colour over that entry's fadeDuration.
 */
using UnityEngine;

[ExecuteInEditMode]
public class S01_LightColorAtTime : MonoBehaviour {
	
	[System.Serializable]
	private struct ColorEntry {
		public float startTime;
		public float fadeDuration;
		public Color color;
	}

	[SerializeField] ColorEntry[] colors = new ColorEntry[0];

	void Update () {
		float t = AudioTime.time;
		// Scanning from the end finds the last entry that has started, so the list is taken as
		// sorted by time. Entry 0 acts only as the base colour used before entry 1 starts.
		for(int i=colors.Length-1;i>0;i--) {
			if(colors[i].startTime < t) {
				float progress = Mathf.Min((t - colors[i].startTime) / colors[i].fadeDuration, 1);
				GetComponent<Light>().color = Color.Lerp(colors[i-1].color, colors[i].color, progress);
				return;
			}
		}
		GetComponent<Light>().color = colors[0].color;
	}
}
