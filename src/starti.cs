using UnityEngine;

/// <summary>
/// The launcher's script: keeps the level saved when the game started.
/// </summary>
public class starti : MonoBehaviour {
	public static bool rainornot = true;
	private static float startlevel;

	void Start () {
		startlevel = PlayerPrefs.GetFloat("Level");
	}

	public static float getlevel() {
		return startlevel;
	}
}
