// Stand-in for Photon PUN: the classes the scripts use, with no server. The room's part, writing one
// player's stream and reading it into the other copy, is played by the caller.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon {
	public class PunBehaviour : MonoBehaviour { }
}

public interface IPunObservable {
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public class PhotonStream {
	readonly Queue<object> data;
	public readonly bool isWriting;
	public PhotonStream(bool isWriting, Queue<object> data) { this.isWriting = isWriting; this.data = data; }
	public void SendNext(object value) { data.Enqueue(value); }
	public object ReceiveNext() => data.Dequeue();
}

public struct PhotonMessageInfo { }

public class PhotonView : Component {
	public object[] instantiationData;
}

public static class PhotonNetwork {
	public static void LoadLevel(string level) { SceneManager.LoadScene(level); }
	public static void Destroy(GameObject target) { Object.Destroy(target); }
}
