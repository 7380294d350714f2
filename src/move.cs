/*
 * Turns the player's firing flag into pooled shots and tracks hp and each weapon's power.
 * FixedUpdate moves the player forward while monijiasu is set and fires at most once per shotsteps
 * fixed steps, taking shotcost from the current weapon. death clamps hp at zero and opens the end
 * menu through the Online object; sounds need Start to have cached the AudioSource first.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The player: hp, the weapons' power, firing, the speed-up and the sounds.
/// </summary>
public class move : MonoBehaviour {
	public float hp = 100f;
	public float maxhp = 100f;
	public int weaponmode;
	// Power left for each weapon, at most 2000.
	public float[] powernums = { 2000f, 2000f };
	public bool monijiasu;
	public float speed = 20f;
	// The pool prefab of each weapon: 0 the bullet, 1 the laser.
	public GameObject[] weapons;
	public float shotcost = 20f;
	public int shotsteps = 10;
	public AudioClip[] sounds;
	public GameObject blindcover;
	public float blindtime = 3f;

	const int FLYSE = 10;
	const int HITSE = 12;
	private AudioSource se;
	private bool firing;
	private int cooldown;

	void Start () {
		se = GetComponent<AudioSource>();
	}

	public void playSE(int index, float volume) {
		se.clip = sounds[index];
		se.volume = volume;
		se.Play();
	}

	public void flyaudio() {
		playSE(FLYSE, 1f);
	}

	public void death(float damage, bool hit) {
		hp -= damage;
		if (hit) playSE(HITSE, 1f);
		if (hp <= 0) {
			hp = 0;
			GameObject.Find("Online").GetComponent<Online>().showendmenu();
		}
	}

	public void blind() {
		StartCoroutine(blinding());
	}

	IEnumerator blinding() {
		blindcover.SetActive(true);
		yield return new WaitForSeconds(blindtime);
		blindcover.SetActive(false);
	}

	public void monifiring(bool pd) {
		firing = pd;
	}

	void FixedUpdate () {
		if (monijiasu)
			transform.position += transform.forward * speed * Time.deltaTime;
		if (cooldown > 0) cooldown--;
		// Example: with shotsteps 10, the tenth step after a shot counts cooldown down to 0 and
		// fires again; at shotcost 20, the starting 2000 power gives 100 shots.
		if (!firing || cooldown > 0 || powernums[weaponmode] < shotcost) return;
		cooldown = shotsteps;
		powernums[weaponmode] -= shotcost;
		GameObject shot = pool.Get(weapons[weaponmode].name, transform.position + transform.forward * 2, transform.rotation);
		if (shot.GetComponent<fireforward>())
			shot.GetComponent<fireforward>().fatherobjname = tag;
	}
}
