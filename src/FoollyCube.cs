using UnityEngine;

public class FoollyCube : MonoBehaviour {

public  WebMediator web;
    // Use this for initialization
    void Start () {
    
	web = GameObject.Find("WEBSITE").GetComponent<WebMediator>();

        web.Show ("about:blank");
        web.Hide (null);
	
	// The first instantiation value must be a boxed double, or the cast throws.
	aliveUI.servertime = (double)GetComponent<PhotonView>().instantiationData[0];
	

		PhotonNetwork.LoadLevel ("Tower");
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
