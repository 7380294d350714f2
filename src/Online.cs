/*
 * Runs an online match session in Unity. Start resets the score, creates the GClient, reads the
 * player count from the server and swaps each child of "ITEM" for a pooled pickup with a random
 * kind and value. FixedUpdate pumps the client and sends a periodic empty message while connected.
 * Public methods pass UI toggles to the Player's move component or send "pick" and "create" events
 * on channel 255. gameover, also run when the app pauses, disconnects and loads "launcher".
 */
using System.Collections;
using UnityEngine;
using Nanolink;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Online : MonoBehaviour
{
    public static bool TestForOffline=false;
    public bool setonline;
    public GameObject menu;
    public GClient myClient;
    public GameObject[] items;
    public GameObject fireaddbutton;
    public static int wholeplayers;
    public static int score;
    private int dida;
    private void OnApplicationQuit()
    {
        NanoClient.disconnect();
        Debug.Log("onlineQUIT");
    }

    private void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            gameover();
            // Set after gameover; because the field is static, it survives the scene load.
            GClient.nowstate = "你中途退出了游戏~~";
            Debug.Log("返回到游戏 刷新用户数据");
        }
    }
    void Start()
    {
        if (GameObject.Find("Rain"))
        {
            GameObject.Find("Rain").SetActive(starti.rainornot);
        }
        // Copies the inspector flag into the static isonline, replacing its default of true.
        isonline = setonline;
        score = 0;
        myClient = new GClient();
        wholeplayers = PlayerCount(10000);
        if (GameObject.Find("ITEM"))
        {
            int index = 0;
            foreach (Transform itemtrans in GameObject.Find("ITEM").transform)
            {
                 
                // Kind and value are drawn with third arguments index and index+50, so each pickup
                // gets different draws for its two values.
                int itemindex = NanoRandom.Range(0, 6, index);
                // Scaled by 100: a draw of 7 gives a pickup worth 700.
                int itemvalue = NanoRandom.Range(4, 11, index+50)*100;
                GameObject itemclone = pool.Get(items[itemindex].name, itemtrans.position, Quaternion.identity);
                itemclone.name = "ItemPick" + index;
                itemclone.GetComponent<bingjing>().var = itemvalue;
                index++;
            }
            // Runs only after every marker's position has been read.
            Destroy(GameObject.Find("ITEM"));
        }
    }
    private void sendemptybar()
    {
        if (NanoClient.isConnected())
        {
            Debug.Log("DI DA!");
            GClient.sendEmptyMsg();
        }
    }
    private void FixedUpdate()
    {
        if (myClient!=null)
        {
            myClient.doUpdate();
            dida++;
            // Every 25th fixed step sends one empty message; at Unity's default 0.02 s step that
            // is every 0.5 s.
            if (dida >= 25)
            {
                dida = 0;
                sendemptybar();
            }
        }
    }
    /// <summary>
    /// 在线功能切换射击开关
    /// </summary>
    public void monifiring(bool pd)
    {
        if (GameObject.FindWithTag("Player"))
        {
            // The fire-add button's visibility follows the same flag as the player's firing mode.
            if (pd)
                fireaddbutton.SetActive(true);
            else
                fireaddbutton.SetActive(false);
            GameObject.FindWithTag("Player").GetComponent<move>().monifiring(pd);
        }
    }
    public void monispeedup(bool pd)
    {
        if (GameObject.FindWithTag("Player"))
        {
            GameObject.FindWithTag("Player").GetComponent<move>().monijiasu=pd;
            if (pd)
                GameObject.FindWithTag("Player").GetComponent<move>().flyaudio();
            
        }
    }
    public void changeweapon(int id)
    {
        if (GameObject.FindWithTag("Player"))
        {
            GameObject.FindWithTag("Player").GetComponent<move>().weaponmode = id;
            GameObject.FindWithTag("Player").GetComponent<move>().playSE(11, 0.5f);
        }
    }
    public void pickEvent(string itemname)
    {
        Hashtable data = new Hashtable();
        data.Add("name", "pick");
        data.Add("id", itemname);
        // Events are key/value Hashtables serialized to bytes; createEvent below adds the spawn
        // position.
        NanoClient.send(GameSerialize.toBytes(data), 255);
    }
    public void createEvent(string itemname,Vector3 position)
    {
        Hashtable data = new Hashtable();
        data.Add("name", "create");
        data.Add("id", itemname);
        data.Add("position", position);
        NanoClient.send(GameSerialize.toBytes(data), 255);
    }
    public void showendmenu()
    {
        menu.SetActive(true);
    }
    /// <summary>
    /// When TestForOffline is set, a fixed count of 2 is returned and the server is not asked.
    /// </summary>
    public static int PlayerCount( int delay = 5000)
    {
        if (TestForOffline)
        {
            return 2;
        }
        return NanoClient.getInt("players", delay);
    }
    /// <summary>
    /// Start overwrites this from setonline.
    /// </summary>
    public static bool isonline = true;
    public void gameover()
    {
        if (GameObject.FindWithTag("Player"))
        {
            GameObject.FindWithTag("Player").GetComponent<move>().playSE(11, 0.5f);
        }
        NanoClient.disconnect();
        SceneManager.LoadScene("launcher");
    }
   
}
