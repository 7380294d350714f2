using UnityEngine;

/// <summary>
/// Shows the web page of the named player: url, set on the component, followed by the saved name.
/// </summary>
public class TestInterface : MonoBehaviour {
	public string url;

	public void NamedWeb() {
		string playername = System.Uri.EscapeDataString(PlayerPrefs.GetString("PlayerName"));
		GameObject.Find("WEBSITE").GetComponent<WebMediator>().Show(url + playername);
	}
}
