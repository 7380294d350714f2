using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The object pool: copies of the prefabs set on it, handed out and taken back by name.
/// </summary>
public class pool : MonoBehaviour {
	public GameObject[] prefabs;

	private static pool current;
	private static Dictionary<GameObject, string> kinds = new Dictionary<GameObject, string>();
	private static List<GameObject> free = new List<GameObject>();

	void Awake () {
		current = this;
	}

	public static GameObject Get(string name, Vector3 position, Quaternion rotation) {
		free.RemoveAll(o => !o);
		GameObject obj = free.Find(o => kinds[o] == name);
		if (obj)
			free.Remove(obj);
		else {
			obj = (GameObject)Instantiate(System.Array.Find(current.prefabs, p => p.name == name));
			kinds[obj] = name;
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.SetActive(true);
		return obj;
	}

	public static void disvisible(GameObject obj) {
		obj.SetActive(false);
		if (kinds.ContainsKey(obj) && !free.Contains(obj))
			free.Add(obj);
	}
}
