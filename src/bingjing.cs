using UnityEngine;

/// <summary>
/// The crystal: the player that touches it scores its value, and the other clients are told.
/// </summary>
public class bingjing : MonoBehaviour {
	public int var;

	void OnTriggerEnter(Collider coll) {
		if (coll.tag != "Player") return;
		Online.score += var;
		GameObject.Find("Online").GetComponent<Online>().pickEvent(name);
		pool.disvisible(gameObject);
	}
}
