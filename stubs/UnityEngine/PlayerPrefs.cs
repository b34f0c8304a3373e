// A plain stand-in for the Unity engine: saved preferences, kept in one plain text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Kept in playerprefs.txt in the working folder (or the path in PLAYERPREFS_FILE), one key a line
	/// as key, type and value separated by tabs; read at first use and rewritten on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string Path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(Path)) return values;
				foreach (string line in File.ReadAllLines(Path))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Unescape(p[0]);
					if (p[1] == "int") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
					else if (p[1] == "float") values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
					else values[key] = Unescape(p[2]);
				}
				return values;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length)
				{
					b.Append(s[i]);
					continue;
				}
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		static void Write()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string text = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(Path, b.ToString());
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Every change rewrites the file at once, unlike Unity, which holds changes in memory
			// until PlayerPrefs.Save or a normal quit.
			Write();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T t ? t : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Write();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}
	}
}
