using UnityEngine;
using System.Collections;

public class HitSmodeDes : MonoBehaviour {
	public float lifetime;

	// Use this for initialization
	void Start () {

	
	}
	IEnumerator did() {

			// Removes the object lifetime seconds after the coroutine starts.
			yield return new WaitForSeconds(lifetime);
			Destroy(gameObject);

	}
	// Update is called once per frame
	void Update () {
		StartCoroutine(did());
	}
}
