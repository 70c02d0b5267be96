// Stand-in for the Unity engine (UnityEngine): PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Typed saved values, kept in memory and written to "PlayerPrefs.txt" under Application.persistentDataPath
	/// on every change. They are read from that file on first use and whenever persistentDataPath is set.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values == null)
					Load();
				return s_values;
			}
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		/// <summary>Reads the file: one line per key, "type TAB base64(key) TAB value" (strings in base64).</summary>
		internal static void Load()
		{
			s_values = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3)
					continue;
				string key = Encoding.UTF8.GetString(Convert.FromBase64String(p[1]));
				if (p[0] == "i")
					s_values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else
					s_values[key] = Encoding.UTF8.GetString(Convert.FromBase64String(p[2]));
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string key = Convert.ToBase64String(Encoding.UTF8.GetBytes(kv.Key));
				if (kv.Value is int)
					sb.Append("i\t").Append(key).Append('\t').Append(((int)kv.Value).ToString(CultureInfo.InvariantCulture));
				else
					sb.Append("s\t").Append(key).Append('\t').Append(Convert.ToBase64String(Encoding.UTF8.GetBytes((string)kv.Value)));
				sb.Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}
	}
}
