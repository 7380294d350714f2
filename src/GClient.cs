using System.Collections;
using UnityEngine;
using Nanolink;

/// <summary>
/// The island's Nanolink client: connects, sends the keep-alive, and carries out what the others send.
/// </summary>
public class GClient {
	public static string nowstate = string.Empty;

	public GClient() {
		if (!NanoClient.isConnected())
			NanoClient.connect(1, 0, string.Empty);
	}

	public static void sendEmptyMsg() {
		NanoClient.send(new byte[0], 255);
	}

	public void doUpdate() {
		int sender;
		byte[] data;
		while ((data = NanoClient.receive(out sender)) != null) {
			Hashtable msg = GameSerialize.toHashtable(data);
			switch ((string)msg["name"]) {
			case "chat":
				// Lines that come in the same step are joined, so that each one shows.
				if (NanoChat.recvStr != string.Empty) NanoChat.recvStr += "\n";
				NanoChat.recvStr += (string)msg["contents"];
				break;
			case "pick":
				GameObject picked = GameObject.Find((string)msg["id"]);
				if (picked) pool.disvisible(picked);
				break;
			case "create":
				pool.Get((string)msg["id"], (Vector3)msg["position"], Quaternion.identity);
				break;
			}
		}
	}
}
