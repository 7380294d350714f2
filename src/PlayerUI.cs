using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player UI prefab's script: shows its target's hp, and goes once the target is gone.
/// </summary>
public class PlayerUI : MonoBehaviour {
	private OLPlayerUI target;

	public void SetTarget(OLPlayerUI target) {
		this.target = target;
	}

	void Update () {
		if (!target) {
			Destroy(gameObject);
			return;
		}
		GetComponent<Text>().text = "hp:" + target.myplayer.hp;
	}
}
