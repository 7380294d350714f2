/*
 * While connected, each FixedUpdate checks one of ten player slots in turn and hides it when its
 * "last-time" value is -1 or at least 2000, so every slot is refreshed once every ten steps.
 */
using Nanolink;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

public class displayPlayers : MonoBehaviour {
	int nowIndex = 0;
	public GameObject[] players;

	void Start () {
		for (int i = 0; i < 10; i++) {
			players[i] = GameObject.Find("player-" + i);
		}
	}

	void FixedUpdate() {
		if (NanoClient.isConnected()) {
			var lastTime = NanoClient.getInt("last-time", nowIndex);
			if (lastTime >= 2000 || lastTime == -1) {
				players[nowIndex].SetActive(false);
			}else{
				players[nowIndex].SetActive(true);
			}
			nowIndex++;
			if(nowIndex >= 10) {
				nowIndex = 0;
			}
		}
	}
}
