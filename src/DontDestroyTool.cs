using UnityEngine;

public class DontDestroyTool : MonoBehaviour {
	// Use this for initialization
	void Awake() {
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(this);
	}
}
