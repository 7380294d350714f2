/*
 * Fires an instant raycast along forward when started and draws the beam to the hit point, or 50
 * units ahead on a miss. On a hit it spawns a burn effect there and calls death on a hit player or
 * monster.
 */
using UnityEngine;
using System.Collections;

public class lineshoot : MonoBehaviour {
public GameObject burn;
	private LineRenderer bubbleLineRenderer;
public float lifetime=0.4f;
	// Use this for initialization
	void Start () {
	    bubbleLineRenderer = gameObject.GetComponent<LineRenderer>();
 bubbleLineRenderer.enabled = true;
	  Ray ray = new Ray(transform.position, transform.forward);

        RaycastHit hit;

		if(Physics.Raycast(ray, out hit)) {
		GameObject ban = pool.Get(burn.name,hit.point,transform.rotation);
			ban.GetComponent<burncs>().lifetime =1f;
			if(hit.transform.CompareTag("Player"))
				{hit.transform.GetComponent<move>().death(40f,true);	}
			else
			if (hit.transform.CompareTag("monster"))
					{hit.transform.GetComponent<monsteraction>().death();		}
				

            // Only end point index 1 is set, so point 0 keeps whatever the LineRenderer already
            // holds.
            bubbleLineRenderer.SetPosition(1,hit.point);
        } else {
            	bubbleLineRenderer.SetPosition(1,transform.position+transform.forward*50f);
        }

		
	
	}
	IEnumerator did() {

			yield return new WaitForSeconds(lifetime);
			pool.disvisible(gameObject);

	}
	// Update is called once per frame
	void Update () {
		StartCoroutine(did());
	}
}
