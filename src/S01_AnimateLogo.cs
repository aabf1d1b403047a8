/*
 * Sets _Fade on every target material: x is time since offset times fade_scale, and y is time
 * times anim_scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class S01_AnimateLogo : MonoBehaviour {

	[SerializeField]
	float offset;
	[SerializeField]
	float fade_scale;
	[SerializeField]
	float anim_scale;
	[SerializeField]
	Material[] targets = new Material[0];

	void Update () {
		foreach(Material target in targets) {
			target.SetVector("_Fade", new Vector4((AudioTime.time - offset) * fade_scale, AudioTime.time * anim_scale));
		}
	}
}
