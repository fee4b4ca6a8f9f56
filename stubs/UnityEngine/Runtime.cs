// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): time, input, screen, application, log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		internal static float scale = 1;
		public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
		public static float deltaTime => Engine.inFixed ? fixedDeltaTime : (float)Engine.dt;
		public static float time => (float)Engine.time;
		public static float timeSinceLevelLoad => (float)Engine.level;
		public static int frameCount => Engine.frames;
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, C = 99
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool held, down, up;
		public static Vector3 mousePosition { get; internal set; }
		public static bool multiTouchEnabled = true;
		public static bool GetKeyDown(KeyCode k) => keys.Contains(k);
		/// <summary>
		/// Only button 0 is tracked, so any other button index is always false; Unity also reports
		/// the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int b) => b == 0 && held;
		public static bool GetMouseButtonDown(int b) => b == 0 && down;
		public static bool GetMouseButtonUp(int b) => b == 0 && up;
		internal static void Clear(bool all) { keys.Clear(); down = up = false; if (all) { held = false; mousePosition = Vector3.zero; multiTouchEnabled = true; } }
	}

	public enum ScreenOrientation { LandscapeLeft = 3 }
	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1920 by 1080 here, where Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
		public static float dpi => 0;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }

	public static class Application
	{
		public static string loadedLevelName => Engine.scene;
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void Quit() { Debug.Log("Application.Quit"); Driver.Quitting = true; }
		public static string persistentDataPath { get { Directory.CreateDirectory(Driver.DataPath); return Driver.DataPath; } }
		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only Chinese or English can come back, chosen from the UI culture's two-letter
				// code; Unity reports the device language from its full list.
				var l = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				return l == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;
			}
		}
		public static bool runInBackground;
	}

	public static class Debug
	{
		internal static void Write(string s) { Console.WriteLine(s); Driver.Log.Add(s); }
		static string S(object m) => m == null ? "Null" : m.ToString();
		public static void Log(object m) => Write(S(m));
		public static void LogWarning(object m) => Write("Warning: " + S(m));
		public static void LogError(object m) => Write("Error: " + S(m));
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> d = new Dictionary<string, object>();
		static string File => Path.Combine(Driver.DataPath, "PlayerPrefs.txt");
		public static void SetInt(string k, int v) => d[k] = v;
		public static void SetFloat(string k, float v) => d[k] = v;
		public static void SetString(string k, string v) => d[k] = v;
		public static int GetInt(string k, int def = 0) => d.TryGetValue(k, out var v) && v is int i ? i : def;
		public static float GetFloat(string k, float def = 0) => d.TryGetValue(k, out var v) && v is float f ? f : def;
		public static string GetString(string k, string def = "") => d.TryGetValue(k, out var v) && v is string s ? s : def;
		public static bool HasKey(string k) => d.ContainsKey(k);
		public static void DeleteKey(string k) => d.Remove(k);
		public static void DeleteAll() => d.Clear();
		// One line per key: type (i, f, s), tab, key, tab, value; tabs, newlines and backslashes escaped.
		public static void Save()
		{
			Directory.CreateDirectory(Driver.DataPath);
			var l = new List<string>();
			foreach (var p in d)
				l.Add((p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Esc(p.Key) + "\t" + Esc(Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
			System.IO.File.WriteAllLines(File, l);
		}
		internal static void Load()
		{
			d.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (var line in System.IO.File.ReadAllLines(File))
			{
				var p = line.Split('\t'); if (p.Length != 3) continue;
				string k = Un(p[1]), v = Un(p[2]);
				d[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}
		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Un(string s)
		{
			var b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
	}
}
