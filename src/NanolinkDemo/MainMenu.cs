/*
 * Translates a menu button name into a game mode, level and group, which are written to static
 * fields of MyNetwork before the scene for that mode is loaded, so the values are in place when
 * the new scene starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Nanolink;
using UnityEngine.SceneManagement;

namespace NanolinkDemo {
	public class MainMenu : MonoBehaviour {
		static Dictionary<string, int> bs;

		public void onButtonClick(string name) {
			if (name == string.Empty) {
				return;
			}

			// Names not listed fall through and do nothing. The "-level" cases set level 8 and
			// clear the group, while the room and lan cases only change the group and keep
			// whatever level was set earlier.
			switch (name) {
			case "nanolink-level":
				MyNetwork.mode = (int)GameMode.NanoLink;
				MyNetwork.level = 8;
				MyNetwork.group = string.Empty;
				SceneManager.LoadScene("Nanolink");
				break;
			case "nanolink-room1":
				MyNetwork.mode = (int)GameMode.NanoLink;
				MyNetwork.group = "room1";
				SceneManager.LoadScene("Nanolink");
				break;
			case "nanolink-room2":
				MyNetwork.mode = (int)GameMode.NanoLink;
				MyNetwork.group = "room2";
				SceneManager.LoadScene("Nanolink");
				break;
			case "nanolink-lan":
				MyNetwork.mode = (int)GameMode.NanoLink;
				MyNetwork.group = "lan";
				SceneManager.LoadScene("Nanolink");
				break;
			case "nanolink2-level":
				MyNetwork.mode = (int)GameMode.NanoLink2;
				MyNetwork.level = 8;
				MyNetwork.group = string.Empty;
				SceneManager.LoadScene("Nanolink2");
				break;
			case "nanolink2-room1":
				MyNetwork.mode = (int)GameMode.NanoLink2;
				MyNetwork.group = "room1";
				SceneManager.LoadScene("Nanolink2");
				break;
			case "nanolink2-room2":
				MyNetwork.mode = (int)GameMode.NanoLink2;
				MyNetwork.group = "room2";
				SceneManager.LoadScene("Nanolink2");
				break;
			case "nanolink2-lan":
				MyNetwork.mode = (int)GameMode.NanoLink2;
				MyNetwork.group = "lan";
				SceneManager.LoadScene("Nanolink2");
				break;
			}
		}
	}
}
