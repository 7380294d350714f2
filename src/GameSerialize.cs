using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// The messages' wire form: each entry is its key, a type mark, and its value (a string or a Vector3).
/// </summary>
public static class GameSerialize {
	public static byte[] toBytes(Hashtable table) {
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		foreach (DictionaryEntry entry in table) {
			writer.Write((string)entry.Key);
			if (entry.Value is Vector3) {
				Vector3 v = (Vector3)entry.Value;
				writer.Write('v');
				writer.Write(v.x);
				writer.Write(v.y);
				writer.Write(v.z);
			} else {
				writer.Write('s');
				writer.Write((string)entry.Value);
			}
		}
		return stream.ToArray();
	}

	public static Hashtable toHashtable(byte[] data) {
		Hashtable table = new Hashtable();
		BinaryReader reader = new BinaryReader(new MemoryStream(data));
		while (reader.BaseStream.Position < data.Length) {
			string key = reader.ReadString();
			if (reader.ReadChar() == 'v')
				table[key] = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			else
				table[key] = reader.ReadString();
		}
		return table;
	}
}
