using UnityEngine;

/// <summary>
/// Sits on the object that carries the soundtrack's AudioSource, which AudioTime reads through
/// _instance.
/// </summary>
public class Master : MonoBehaviour {

	public static Master _instance;

	void Awake () {
		_instance = this;
	}
}
