using UnityEngine;
using UnityEngine.UI;

public class fpshow : MonoBehaviour {
public Text mytext;
int lastframe ;

int steps;
	// Use this for initialization
	void Start () {
		mytext = GetComponent<Text>();

	}
void show() {
	

}
	// Update is called once per frame
	void FixedUpdate () {
	steps++;
		if (steps >= 50){
		steps = 0;
	// Frames counted over 50 fixed steps, which is one second at a 0.02 s step.
	mytext.text = "fps:"+(Time.frameCount - lastframe);

	lastframe = Time.frameCount;
	}}
}
