/*
 * Each frame, this object jumps to a randomly chosen snap position whenever the whole-number beat
 * changes, plus a small wobble. Its position, radius and blended strengths are then written to the
 * target renderer's shared material, so every renderer sharing that material follows. It also runs
 * in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NoiseHelper : MonoBehaviour
{
    public GameObject target;
    public float strength;
    public float endStrength;
    public float radius;
    public bool noise;
    public bool animated;
    public float noiseStrength;
    public float endNoiseStrength;
    public float startTime;
    public float endTime;
    /// <summary>
    /// Kept across frames so the chosen position holds until the next beat.
    /// </summary>
    int snapIndex;
    public Vector3[] snapPositions = new Vector3[0];

    private int previousBeat = -1;
    
    void Animate()
    {
        int beat = (int)AudioTime.beat;
        // The -1 check makes the first call pick a position.
        if (beat != previousBeat || previousBeat == -1)
        {
            snapIndex = Random.Range(0, snapPositions.Length);
        }
        gameObject.transform.position = snapPositions[snapIndex] + new Vector3(Mathf.Sin(AudioTime.beat * 0.7f + 234f) * 0.1f, Mathf.Cos(AudioTime.beat * 1f) * 0.03f, 0);
        previousBeat = beat;
    }
    void Update()
    {
        Animate();
        target.GetComponent<Renderer>().sharedMaterial.SetVector("_Dir", gameObject.transform.position);
        target.GetComponent<Renderer>().sharedMaterial.SetFloat("_Radius", radius);
        // Linear blend from the start values to the end values over AudioTime.time: with startTime
        // 10, endTime 20 and time 15, fadeout is 0.5, so strength 0 and endStrength 2 give an
        // _Amount of 1.
        float fadeout = Mathf.Clamp01((AudioTime.time - startTime) / (endTime - startTime));
        target.GetComponent<Renderer>().sharedMaterial.SetFloat("_Amount", (endStrength - strength) * fadeout + strength);
        target.GetComponent<Renderer>().sharedMaterial.SetFloat("_RandomAmount", (endNoiseStrength - noiseStrength) * fadeout + noiseStrength);
        if (noise)
        {
            target.GetComponent<Renderer>().sharedMaterial.SetFloat("_Noise", 1);
        }
        else
        {
            target.GetComponent<Renderer>().sharedMaterial.SetFloat("_Noise", 0);
        }
        if (animated)
        {
            target.GetComponent<Renderer>().sharedMaterial.SetFloat("_Animated", 1);
        }
        else
        {
            target.GetComponent<Renderer>().sharedMaterial.SetFloat("_Animated", 0);
        }

    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(gameObject.transform.position, radius);
    }
}
