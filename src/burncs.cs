using UnityEngine;

/// <summary>
/// Sends its object back to the pool lifetime seconds after it appears, each time it is reused.
/// </summary>
public class burncs : MonoBehaviour {
	public float lifetime = 1f;
	private float born;

	void OnEnable () {
		born = Time.time;
	}

	void Update () {
		if (Time.time - born >= lifetime)
			pool.disvisible(gameObject);
	}
}
