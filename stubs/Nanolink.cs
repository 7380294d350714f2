// Stand-in for the Nanolink client, with a plain in-process stand-in of its relay server. A test or
// the start plays the other clients through NanoServer.
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Nanolink {
	public static class NanoClient {
		static bool connected;
		static string room = string.Empty;
		static int mode;

		public static void connect(int mode, int level, string group) {
			NanoServer.heard.Clear();
			NanoServer.inbox.Clear();
			NanoClient.mode = mode;
			room = mode + "/" + level + "/" + group;
			connected = true;
		}
		public static void disconnect() { connected = false; }
		public static bool isConnected() => connected;
		internal static string roomName => room;

		public static void send(byte[] data, byte channel) {
			if (connected) NanoServer.sent.Add(data);
		}

		/// <summary>The next message the server relayed, and the index of the client that sent it; null when there is none.</summary>
		public static byte[] receive(out int sender) {
			sender = -1;
			if (!connected || NanoServer.inbox.Count == 0) return null;
			var (from, data) = NanoServer.inbox.Dequeue();
			sender = from;
			return data;
		}

		public static int getInt(string key, int arg) {
			switch (key) {
			case "mode": return connected ? mode : 0;
			case "client-index": return connected ? 0 : arg;
			case "players": return (connected ? 1 : 0) + NanoServer.heard.Count;
			case "last-time":
				if (arg == 0) return connected ? 0 : -1;
				return NanoServer.heard.TryGetValue(arg, out var at) ? (int)((Time.realtimeSinceStartup - at) * 1000) : -1;
			}
			return arg;
		}

		public static string getString(string key) => connected ? "connected" : "disconnected";
	}

	/// <summary>The server's side: this client is index 0; the others are played from here.</summary>
	public static class NanoServer {
		internal static Dictionary<int, float> heard = new Dictionary<int, float>();
		internal static Queue<(int, byte[])> inbox = new Queue<(int, byte[])>();
		public static List<byte[]> sent = new List<byte[]>();

		/// <summary>Client 'from' sends data to the room: the server relays it to this client.</summary>
		public static void relay(int from, byte[] data) {
			heard[from] = Time.realtimeSinceStartup;
			inbox.Enqueue((from, data));
		}
	}

	public static class NanoRandom {
		/// <summary>The same draw for the same room and i, in every process: an int in [min, max).</summary>
		public static int Range(int min, int max, int i) {
			uint h = System.BitConverter.ToUInt32(SHA256.HashData(Encoding.UTF8.GetBytes(NanoClient.roomName + "#" + i)));
			return (int)System.Math.Floor(min + h / 4294967296.0 * (max - min));
		}
	}
}
