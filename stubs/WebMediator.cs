// Stand-in for the web-view plug-in: it keeps the page it was told to show and whether the view is up.
using UnityEngine;

public class WebMediator : MonoBehaviour {
	public string url;
	public bool visible;
	public void Show(string url) { this.url = url; visible = true; }
	public void Hide(object value) { visible = false; }
}
