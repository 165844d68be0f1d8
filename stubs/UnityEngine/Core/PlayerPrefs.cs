// Stands in for UnityEngine.PlayerPrefs: kept in persistentDataPath/playerprefs.json, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Stores string values only, in a JSON file, and each SetString rewrites the whole file. Unity
	/// keeps changes in memory until Save or quit.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> store;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Dictionary<string, string> Data
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				return store;
			}
		}

		// Engine.Reset: the next read goes back to the file.
		internal static void Forget() { store = null; }

		public static void SetString(string key, string value) { Data[key] = value; Save(); }
		public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
	}
}
