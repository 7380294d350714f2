/*
 * Drives a monster that fires pooled bullets on a FixedUpdate countdown, either spraying in random
 * directions or aiming a chasing bullet at the player within range, and removes itself after
 * enough hits.
 */
using UnityEngine;

public class monsteraction : MonoBehaviour {


    public GameObject shootobj;
    public GameObject shootobj2;
    private GameObject player;
    public int maxshoottime = 250;
    private int shoottime = 50;

    public int hp = 3;
    public int atkmode = 1;

    void Start () {

        player = GameObject.Find("player");
        // Mode 1 ignores the inspector value and refires every 70 ticks.
        if (atkmode == 1)
            maxshoottime = 70;
    }
	
    public void death()
    {
        // With hp 3, the third call sees hp 1 and destroys the object; Destroy is deferred, so hp
        // still drops to 0.
        if(hp == 1)
        {
            Destroy(this.gameObject);
        }
        hp--;
        print("hit");
    }

	// Update is called once per frame
	void FixedUpdate () {
        if (shoottime >= 1) shoottime --;


        if(atkmode == 1)
        {

            if (shoottime <= 0)
            {
                shoottime = maxshoottime;
                fireforward bullet = pool.Get(shootobj.name, transform.position + transform.forward * 2, Quaternion.Euler(new Vector3(Random.Range(-180,180),0,Random.Range(-180, 180)) )).GetComponent<fireforward>();
                bullet.fatherobjname = "monster";
                bullet.speed = 30;
            }
              
        }
        else
        {

            if (shoottime <= 0)
            {
                shoottime = maxshoottime;

                // The timer is already reset, so an out-of-range player costs a full cycle before
                // the next try.
                if (Vector3.Distance(player.transform.position, transform.position) >= 400)
                    return;

                fireforward bullet = pool.Get(shootobj2.name, transform.position + transform.forward * 2, transform.rotation).GetComponent<fireforward>();
                bullet.fatherobjname = "monster";
                bullet.speed = 150;
                bullet.transform.LookAt(player.transform.position);
                bullet.chaseobj = player;

            }
         }


	}
}
