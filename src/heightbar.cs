/*
 * Each fixed step refreshes the HUD bars for health, power and water level. It then applies
 * effects based on how far the player stands above the water: a sound within 0.3 units of the
 * surface, camera distortion within 5 units, and repeated death calls once the player is below the
 * surface, with heavier calls deeper down.
 */
using UnityEngine;
using UnityEngine.UI;
public class heightbar : MonoBehaviour {

float height ;

public move gp ;
Image myimage;
GameObject water;
Image hpimage;
Image pwimage;
DistortEffect distort;
GameObject cosor;
	void Start () {
	
		distort = GameObject.Find("Main Camera").GetComponent<DistortEffect>();
	if (GameObject.FindWithTag("Player"))
		gp = GameObject.FindWithTag("Player").GetComponent<move>();

	myimage = GetComponent<Image>();
	water = GameObject.Find("water");
distort.DistortStrength=0;
hpimage = GameObject.Find("HPbar").GetComponent<Image>();
pwimage = GameObject.Find("ENbar").GetComponent<Image>();
                GetComponent<Image>().material.color = new Color(1f,1f,1f,0.5f);
	}
	void FixedUpdate () {

height = gp.transform.position.y ;
	float delta = height -water.transform.position.y;
	hpimage.fillAmount = gp.hp/gp.maxhp;
	myimage.fillAmount = water.transform.position.y/850;

	pwimage.fillAmount = gp.powernums[gp.weaponmode]/2000;
		distort.DistortStrength=0;
	if (Mathf.Abs(delta) <=0.3f) gp.playSE(13,0.5f);
	if (delta <=5 ) 
		distort.DistortStrength= 0.023f;	
	if 	(delta <=0 ) {
	

		gp.death(1.5f,false);
// Below -140 all three calls run in the same step, with 1.5, 3 and 6.
if (delta < -70)
	gp.death(3f,false);
if (delta < -140)
	gp.death(6f,false);
	}





}
}
