// Stand-in for the Unity engine's PlayerPrefs: kept in a JSON file at EngineHost.playerPrefsPath (loaded on
// first use, written on every change and on Save); in memory only while that path is null.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		/// <summary>Stored values are "s:" + string or "i:" + int.</summary>
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != EngineHost.playerPrefsPath)
				{
					loadedFrom = EngineHost.playerPrefsPath;
					values = loadedFrom != null && File.Exists(loadedFrom)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : "";
		}

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : 0;
		}

		public static void SetString(string key, string value) { Values[key] = "s:" + value; Save(); }
		public static void SetInt(string key, int value) { Values[key] = "i:" + value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }

		public static void Save()
		{
			Dictionary<string, string> all = Values;
			if (loadedFrom != null)
				File.WriteAllText(loadedFrom, JsonSerializer.Serialize(all));
		}

		/// <summary>Drops the loaded values so the next use reads the file again (EngineHost.Reset).</summary>
		internal static void Forget() { values = null; }
	}
}
