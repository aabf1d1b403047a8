/*
 * Shows w0 during the first 20 seconds of play, then w1, and loads scene index 1 once 40 seconds
 * have passed.
 */
using UnityEngine;

public class WarningScene : MonoBehaviour {
    public GameObject w0, w1;
    void Update()
    {
        if (Time.time < 20f)
        {
            w0.SetActive(true);
            w1.SetActive(false);
        }
        if (Time.time > 40f)
        {
            Application.LoadLevel(1);
        }
        if (Time.time > 20f)
        {
            w0.SetActive(false);
            w1.SetActive(true);
        }
    }
}
