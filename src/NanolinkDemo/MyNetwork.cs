using Nanolink;
using UnityEngine;

namespace NanolinkDemo {
	public enum GameMode {
		NanoLink = 1,
		NanoLink2 = 2,
	}

	/// <summary>
	/// The Nanolink scenes' network: connects with what the menu chose and hands each event to the
	/// piece of the client that sent it.
	/// </summary>
	public class MyNetwork : MonoBehaviour {
		public static int mode;
		public static int level;
		public static string group = string.Empty;

		void Start() {
			NanoClient.connect(mode, level, group);
		}

		void Update() {
			int sender;
			byte[] data;
			while ((data = NanoClient.receive(out sender)) != null) {
				GameObject piece = GameObject.Find("player-" + sender);
				if (piece) {
					piece.GetComponent<MyPlayer>().onEvent(GameSerialize.toHashtable(data));
				}
			}
		}
	}
}
