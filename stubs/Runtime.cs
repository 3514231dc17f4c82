// Stand-in for UnityEngine's Application, PlayerPrefs (kept in a file), Debug, Screen, SystemLanguage
// and LayerMask. What a person would see or hear is printed as one tagged line.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	internal static class Host
	{
		// One call stays one line: a line break is printed as \n.
		public static void Say(string tag, string text) { Console.WriteLine("[" + tag + "] " + text.Replace("\n", "\\n")); }
		// Only a screenshot's Base64 is this long.
		public static string Short(object value)
		{
			string s = Convert.ToString(value);
			return s.Length > 200 ? "<" + s.Length + " chars>" : s;
		}
	}

	public enum SystemLanguage { English, French, Korean, Portuguese }

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		// Loaded at the start of the next frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void Quit()
		{
			Host.Say("app", "quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) { Host.Say("url", Host.Short(url)); }

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				if (lang.StartsWith("fr")) return SystemLanguage.French;
				if (lang.StartsWith("ko")) return SystemLanguage.Korean;
				if (lang.StartsWith("pt")) return SystemLanguage.Portuguese;
				return SystemLanguage.English;
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int at = line.LastIndexOf('=');
						if (at > 0) values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
					}
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// The file is rewritten on every change; Unity writes only on PlayerPrefs.Save or on
			// quit.
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Say("log", Host.Short(message)); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes, whatever the window; Unity reports the real screen.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(builtIn, layerName); }
	}
}
