using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using Nanolink;
using System;
public class NanoChat : MonoBehaviour {

    private static string playerNamePrefKey = "PlayerName";

    public Text inputtext;
    public Text scrolltext;

    /// <summary>
    /// Pending lines, one per row; FixedUpdate drains them once per tick.
    /// </summary>
    public static string recvStr = string.Empty;

    public GameObject mycontains;

    

    private const int maxlines = 6;

	// Use this for initialization
	void Start () {
	}

    public void submit()
    {
        if (!NanoClient.isConnected()) return;
        if (inputtext.text == string.Empty) return;

        
        addtext(PlayerPrefs.GetString(NanoChat.playerNamePrefKey) + " : " + inputtext.text);

        System.Collections.Hashtable sendData = new System.Collections.Hashtable();
        sendData.Add("name", "chat");
        sendData.Add("contents", PlayerPrefs.GetString(NanoChat.playerNamePrefKey) + " : " + inputtext.text);

     
        NanoClient.send(GameSerialize.toBytes(sendData),255);

       GameObject.Find("ROOMCHAT").GetComponent<InputField>().text = string.Empty;
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        if ( !NanoClient.isConnected())
        {
            // While disconnected the history is cleared every tick.
            scrolltext.text = string.Empty;
        }

        if(recvStr != string.Empty)
        {
            addtext(recvStr);
            recvStr = string.Empty;
        }

	}

    void addtext(string t)
    {
        // Past six lines, history is wiped rather than scrolled.
        if (scrolltext.text.Split('\n').Length > maxlines)
            scrolltext.text = string.Empty;
        scrolltext.text += t + "\n";
    }
}
