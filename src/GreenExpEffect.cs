/*
 * Blinds any Player-tagged collider entering its trigger and posts a status.
 */
using UnityEngine;

public class GreenExpEffect : MonoBehaviour {

	void OnTriggerEnter(Collider coll) {
	if (coll.tag == "Player" ) {
	Debug.Log("被击中");
	GClient.nowstate = "你被致盲了！";
	coll.GetComponent<move>().blind();
	}
	}


}
