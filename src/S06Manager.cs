/*
 * Drives a scene from AudioTime.beat. Start deactivates every marvinPaarden object and gives each
 * quad a random phase in quadRandoms, which Update reads. Each frame, quads bob with a fading-in
 * sine, triangle groups show inside their beat windows, and the noise material eases toward its
 * target. After the shake beat the camera jitters, and from marvinPaardenStartBeat the quads are
 * hidden while the marvinPaarden objects are shown one at a time in turn.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class S06Manager : MonoBehaviour
{
	[SerializeField] private float beginSineBeat;
	[SerializeField] private float sineMaxSize;
	[SerializeField] private float sineFadeInDuration;
	[SerializeField] private GameObject[] quads = new GameObject[0];
	private float[] quadRandoms;
	[SerializeField] private float dancingArrayEndBeat;
	[SerializeField] private float marvinPaardenStartBeat;
	[SerializeField] private float marvinPaardenEachDuration;
	[SerializeField] private GameObject[] marvinPaarden= new GameObject[0];
	[SerializeField] private TriangleSetup[] triangles = new TriangleSetup[0];

	[SerializeField] private float noiseFadeStartBeat;
	[SerializeField] private float noiseFadeEndBeat;
	[SerializeField] private float noiseStrengthBeforeFade;
	[SerializeField] private float noiseStrengthTarget;
	[SerializeField] private Material noiseMaterial;

	[SerializeField] private float cameraShakeStartBeat;
	[SerializeField] private float cameraShakeAmount;
	Quaternion camshaketarget;

	void Start()
	{
		for (int i = 0; i < marvinPaarden.Length; i ++)
		{
			marvinPaarden[i].SetActive(false);
		}

		quadRandoms = new float[quads.Length];
		for (int i = 0; i < quads.Length; i ++)
		{
			quadRandoms[i] = UnityEngine.Random.Range(-Mathf.PI, Mathf.PI);
		}
	}

	void Update()
	{
		float mult = Mathf.Clamp01((AudioTime.beat - beginSineBeat) / sineFadeInDuration);
		for (int i = 0; i < quads.Length; i ++)
		{
			// sin(beat·π) completes a cycle every two beats around y = 2.62, and the amplitude
			// grows from 0 to sineMaxSize over sineFadeInDuration beats after beginSineBeat.
			quads[i].transform.position = new Vector3(quads[i].transform.position.x, 2.62f + Mathf.Sin(i + quadRandoms[i] + AudioTime.beat * Mathf.PI) * mult * sineMaxSize, quads[i].transform.position.z);
		}

		for (int i = 0; i < triangles.Length; i ++)
		{
			// Both bounds are strict, so a group is hidden at exactly its start or end beat.
			if (AudioTime.beat > triangles[i].startBeat && AudioTime.beat < triangles[i].endBeat)
			{
				triangles[i].triangles.SetActive(true);
			}
			else
			{
				triangles[i].triangles.SetActive(false);
			}
		}

		float noiseFade = Mathf.Clamp01((AudioTime.beat - noiseFadeStartBeat) / (noiseFadeEndBeat - noiseFadeStartBeat));
		// Squaring eases in: halfway through the window, going from 0 to a target of 1, the value
		// is 0.25.
		noiseFade = (noiseStrengthTarget - noiseStrengthBeforeFade) * noiseFade * noiseFade + noiseStrengthBeforeFade;
		noiseMaterial.SetFloat("_RandomAmount", noiseFade);

		if (AudioTime.beat > cameraShakeStartBeat)
		{
			float x = UnityEngine.Random.Range(-cameraShakeAmount, cameraShakeAmount);
			float y = UnityEngine.Random.Range(-cameraShakeAmount, cameraShakeAmount);
			camshaketarget = Quaternion.Euler(new Vector3(
				x,
				y,
				0.0f
			));

			// A new random tilt of up to cameraShakeAmount degrees per axis is drawn every frame,
			// and the camera turns a deltaTime fraction toward it.
			Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, camshaketarget, Time.deltaTime);
		}

		if (AudioTime.beat >= marvinPaardenStartBeat)
		{
			for (int i = 0; i < quads.Length; i ++)
			{
				quads[i].SetActive(false);
			}

			// With a start of 100, a duration of 2 and three objects, beat 107 gives index 3,
			// which wraps to 0.
			int curobj = (int)((AudioTime.beat - marvinPaardenStartBeat) / marvinPaardenEachDuration);
			curobj %= marvinPaarden.Length;

			for (int i = 0; i < marvinPaarden.Length; i ++)
			{
				marvinPaarden[i].SetActive(i == curobj);
			}
		}
	}

	[System.Serializable]
	private struct TriangleSetup
	{
		public GameObject triangles;
		public float startBeat;
		public float endBeat;
	}
}
