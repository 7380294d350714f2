/*
 * Keeps a single static tip string shared across the game.
 */
using UnityEngine;

public class GameTip : MonoBehaviour {

public static string tip = "欢迎！";

}
