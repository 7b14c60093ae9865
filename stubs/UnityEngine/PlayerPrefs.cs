// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a plain file (PlayerPrefs.FilePath), written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static string path = Environment.GetEnvironmentVariable("GAME_PREFS_FILE") is string s && s != "" ? s : "playerprefs.txt";
		static Dictionary<string, object> data;

		public static string FilePath { get { return path; } set { path = value; data = null; } }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Unescape(p[1]), v = Unescape(p[2]);
						data[k] = p[0] == "I" ? int.Parse(v) : (object)v;
					}
				return data;
			}
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		static void Write()
		{
			var b = new StringBuilder();
			foreach (var kv in data)
				b.Append(kv.Value is int ? "I" : "S").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, b.ToString(), Encoding.UTF8);
		}

		public static int GetInt(string key) => Data.TryGetValue(key, out var v) && v is int i ? i : 0;
		/// <summary>
		/// Each setter and delete writes the whole file at once, whereas Unity keeps changes in
		/// memory until PlayerPrefs.Save or quit. There is no float getter or setter here either.
		/// </summary>
		public static void SetInt(string key, int value) { Data[key] = value; Write(); }
		public static string GetString(string key) => Data.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) { Data[key] = value ?? ""; Write(); }
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) { if (Data.Remove(key)) Write(); }
		public static void DeleteAll() { Data.Clear(); Write(); }
	}
}
