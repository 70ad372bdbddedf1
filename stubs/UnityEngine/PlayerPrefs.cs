// Stand-in for UnityEngine.PlayerPrefs (Unity 4 API): typed key/value store kept in one file under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> store;
		static bool dirty;
		static string storePath;

		static Dictionary<string, string[]> Store
		{
			get
			{
				if (store == null)
				{
					Reload();
				}
				return store;
			}
		}

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		internal static void Reload()
		{
			store = new Dictionary<string, string[]>();
			dirty = false;
			string path = FilePath;
			storePath = path;
			if (File.Exists(path))
			{
				try
				{
					store = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) ?? store;
				}
				catch (JsonException)
				{
					Debug.LogError("PlayerPrefs: could not read " + path);
				}
			}
		}

		static void Put(string key, string type, string value)
		{
			Store[key] = new string[] { type, value };
			dirty = true;
		}

		static string Get(string key, string type)
		{
			string[] entry;
			if (Store.TryGetValue(key, out entry) && entry.Length == 2 && entry[0] == type)
			{
				return entry[1];
			}
			return null;
		}

		public static void SetInt(string key, int value)
		{
			Put(key, "int", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static bool HasKey(string key)
		{
			return Store.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Store.Clear();
			dirty = true;
		}

		public static void Save()
		{
			if (store == null || !dirty)
			{
				return;
			}
			File.WriteAllText(storePath, JsonSerializer.Serialize(store));
			dirty = false;
		}
	}
}
