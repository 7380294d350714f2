/*
 * Creates a UI object aimed at this player, caches its move component and the scene's aliveUI, and
 * syncs hp through Photon's observed stream.
 */
using UnityEngine;

public class OLPlayerUI : Photon.PunBehaviour, IPunObservable {

    // Player UI
    public GameObject PlayerUiPrefab;
    public move myplayer;
    private aliveUI alui;

    void Start()
    {
        GameObject _uiGo = (GameObject)Instantiate(this.PlayerUiPrefab);
        // RequireReceiver makes Unity log an error if the new UI object has no SetTarget method.
        _uiGo.SendMessage("SetTarget", this, SendMessageOptions.RequireReceiver);

        myplayer = gameObject.GetComponent<move>();

        alui = GameObject.Find("aliveUI").GetComponent<aliveUI>();
    }

    void Update()
    {

    }
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {

            stream.SendNext(myplayer.hp);
        }
        else
        {

            myplayer.hp  = (float)stream.ReceiveNext();
        }
    }


}
