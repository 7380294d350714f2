/*
 * Slows game time to a tenth while the intro text reveals in stages, then restores normal time and
 * removes this component.
 */
using UnityEngine;
using UnityEngine.UI;
public class intrgame : MonoBehaviour {
int steps; 
	// Use this for initialization
	void Start () {
	Time.timeScale = 0.1f;
	}
	
	// Update is called once per frame
	void FixedUpdate () {

		steps++;
GetComponent<Text>().text = "即将开始~请了解一下背景：     [空格键可跳过]";
		// Stages are counted in fixed steps, at 300, 600 and 900, with cleanup at 1500; pressing
		// Space jumps straight to 1500.
		if (steps >= 300 ) {
	GetComponent<Text>().text = "你在一次海外探险意外进入此荒岛，这里【海面急剧上升】跌入海中几秒就会死去。\n";	
		}
		if (steps >= 600) {
	GetComponent<Text>().text = "你在一次海外探险意外进入此荒岛，这里【海面急剧上升】跌入海中几秒就会死去。\n你要逃往高处，\n";	
		}

		if (steps >= 900) {
	GetComponent<Text>().text = "你在一次海外探险意外进入此荒岛，这里【海面急剧上升】跌入海中几秒就会死去。\n你要逃往高处，并抓紧时间找齐【神秘巨大晶体】链接\n他将赐予退潮的力量！";	
		}
		if (Input.GetKey(KeyCode.Space))
			steps = 1500;
		if (steps >= 1500) {
		GetComponent<Text>().text = string.Empty;
		Time.timeScale =  1f;
			Destroy(this);
}
	}
}
