/*
 * Caches each file's values by path in a static map, so every instance of one name reads and
 * writes the same dictionary, and Save writes that whole shared map back.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Ixdalor.Core.Base.Util
{
	// int preferences kept in a JSON file under Application.persistentDataPath; instances of one name share their values
	public class SharedPreferences
	{
		private static Dictionary<string, Dictionary<string, object>> loaded = new Dictionary<string, Dictionary<string, object>>();

		private string name;
		private string path;
		private Dictionary<string, object> values;

		public SharedPreferences(string name)
		{
			this.name = name;
			path = Path.Combine(Application.persistentDataPath, name + ".json");
			if (!loaded.TryGetValue(path, out values)) {
				values = File.Exists(path) ? JSONUtil.Deserialize(File.ReadAllText(path)) : new Dictionary<string, object>();
				loaded[path] = values;
			}
		}

		public int GetInt(string key)
		{
			// Missing keys give 0; values read back from the file are longs from JSONUtil, which
			// Convert.ToInt32 narrows.
			return DicUtil.GetInt(values, key, 0);
		}

		public void SetInt(string key, int value)
		{
			// The change stays in memory until Save.
			values[key] = value;
		}

		public void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(path, JSONUtil.Serialize(values));
		}

		public string GetPreferenceName()
		{
			return name;
		}
	}
}
