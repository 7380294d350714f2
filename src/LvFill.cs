using UnityEngine;

using UnityEngine.UI;
public class LvFill : MonoBehaviour {


    private Image mine;
    private float final;

	// Use this for initialization
	void Start () {
        mine = gameObject.GetComponent<Image>();
        final = PlayerPrefs.GetFloat("Level") - starti.getlevel();
        final *= (0.6f);
    }
	
	// Update is called once per frame
	void Update () {

        // Fill stops at 0.4 plus the scaled gain: a gain of 1 becomes 0.6, so fill stops at 1.0.
        if (mine.fillAmount >= final + 0.4f) return;

        mine.fillAmount += Time.deltaTime * 0.1f;


	}
}
