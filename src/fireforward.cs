/*
 * Drives a projectile forward each frame and can turn it to face a chase target every few seconds.
 * When it touches a collider whose tag differs from its owner's, it removes itself, using a Photon
 * destroy online and the pool otherwise, spawns a burn effect and calls death on a hit player,
 * peer or monster. A second class stores a player name of 3 to 9 characters in PlayerPrefs and
 * hides its prompt, skipping the prompt entirely if a name is already saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class fireforward : MonoBehaviour {

public Rigidbody rigid;
public float speed=5f;
private float lifetime=3f;
public string fatherobjname = string.Empty;
public GameObject burn;
public GameObject chaseobj;
public float chasefrequent = 2f;
private float num;
	// Use this for initialization
	void Start () {
		rigid = GetComponent<Rigidbody>();
		GetComponent<burncs>().lifetime =lifetime;

	}

	void lookfor() {
		transform.LookAt(chaseobj.transform.position);

	}

	// Update is called once per frame
	void Update () {
// Velocity is overwritten every frame, so a boost from addspeed lasts only until the next Update.
rigid.velocity = transform.forward*speed;
	}

	void FixedUpdate() 
	{
	if (chaseobj) {
			num ++;
			// At the default 0.02 s fixed step, 50 steps are one second, so a chasefrequent of 2
			// re-aims every 100 steps.
			if (num/50 >= chasefrequent ){
				num = 0;
				lookfor();
				}
		}
	}

	void addspeed(Vector3 v3) {
			rigid.velocity+=v3;
	}


	void OnTriggerEnter(Collider coll) {
	
	if (fatherobjname != coll.tag) {
	if ( Online.isonline == true )
			PhotonNetwork.Destroy(gameObject);
	else
			pool.disvisible (gameObject);
		if  (  (coll.tag == "Player" && Online.isonline == false  ) || (coll.tag == "Peer" && Online.isonline == true  ) )   {

			pool.Get(burn.name,transform.position - transform.forward,transform.rotation);
			coll.GetComponent<move>().death(40f,true);
				}
		else {	
			pool.Get(burn.name,transform.position - transform.forward,transform.rotation);
			if (coll.tag == "monster")
				coll.GetComponent<monsteraction>().death();
			
		}

				
	}
	}
	void OnTriggerStay(Collider coll) {

}}

public class firstName : MonoBehaviour
{
private static string playerNamePrefKey = "PlayerName"; 
public GameObject  my;
public InputField  myinput;
public Text note;
public TestInterface myt;

    private void Start()
{
if (PlayerPrefs.GetString(playerNamePrefKey)  != string.Empty){
		GameObject.Find("FNInput").GetComponent<InputField>().readOnly = true;
		my.SetActive(false);
		myt.NamedWeb();
	}
}
	public void entername()
	{

    string mytext = myinput.text;
        // Accepts 3 to 9 characters. Otherwise the saved name is left unchanged.
        if (mytext.Length < 3 || mytext.Length >= 10)
        {
            note.text = "名字长度不合法,请改至3到9字以内";
 

        return;
        }
  PlayerPrefs.SetString(playerNamePrefKey, mytext);

		myt.NamedWeb();
        my.SetActive(false);//停止显示，需要把这个类拖入canvas。
	}
	// Update is called once per frame
	void Update () {
	
	}
}
