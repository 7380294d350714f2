/*
 * Keeps servertime as one static value shared across the whole program.
 */
using UnityEngine;

public class aliveUI : MonoBehaviour {
	public static double servertime;
}
