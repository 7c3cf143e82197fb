// Stand-in for the engine's platform services: Time, Input, Screen, Application, PlayerPrefs,
// Resources, SceneManager, Debug and ScreenCapture, fed by the typed device (StandIn.Player).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		internal static float deltaTimeNow;
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : deltaTimeNow; } }
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, where Unity measures the real frame time.
		/// </summary>
		public static float unscaledDeltaTime { get { return 1f / 60f; } }
		/// <summary>
		/// The setter ignores its value, so the step stays 0.02 s; in Unity setting it changes the
		/// fixed step.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } set { } }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static int touchCount { get { return fingers.Count; } }
		public static Touch[] touches { get { return new List<Touch>(fingers.Values).ToArray(); } }
		internal static void EndFrame() { down.Clear(); }
	}

	public static class Screen
	{
		static int w, h;
		static void Read()
		{
			if (w != 0) return;
			w = 1080; h = 1920;
			string s = Environment.GetEnvironmentVariable("SCREEN_SIZE");
			// Without a valid SCREEN_SIZE such as 720x1280 the size is 1080x1920, not the real
			// display's as in Unity.
			if (string.IsNullOrEmpty(s)) return;
			string[] p = s.ToLowerInvariant().Split('x');
			if (p.Length == 2 && int.TryParse(p[0], out int a) && int.TryParse(p[1], out int b)) { w = a; h = b; }
		}
		// A reset (StandIn.Player.Reset) reads SCREEN_SIZE again, as a new start of the phone would.
		internal static void Reset() { w = h = 0; }
		public static int width { get { Read(); return w; } }
		public static int height { get { Read(); return h; } }
	}

	public enum SystemLanguage { English = 10, French = 14, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static string dataPath;
		public static int targetFrameRate { get; set; }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Nothing in this class raises lowMemory, so its handlers are never called; Unity raises
		/// it when the device runs low on memory.
		/// </summary>
		public static event Action lowMemory;

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					// Taken from PERSISTENT_DATA_PATH or a data folder under the working
					// directory, where Unity uses a fixed folder per platform.
					string env = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
					dataPath = Path.GetFullPath(string.IsNullOrEmpty(env) ? "data" : env);
				}
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only six languages are recognised; any other UI culture reads as English, where
				// Unity would report that language.
				string c = CultureInfo.CurrentUICulture.Name;
				if (c.StartsWith("ko")) return SystemLanguage.Korean;
				if (c.StartsWith("ja")) return SystemLanguage.Japanese;
				if (c.StartsWith("fr")) return SystemLanguage.French;
				if (c.StartsWith("zh")) return c.Contains("Hant") || c.EndsWith("TW") || c.EndsWith("HK") || c.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				return SystemLanguage.English;
			}
		}

		public static NetworkReachability internetReachability
		{
			get { return Player.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		/// <summary>
		/// Only prints the url; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Player.Print("open url: " + url); }
		public static void Quit() { Player.Quit(); }
		internal static void Reset() { lowMemory = null; dataPath = null; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static SortedDictionary<string, object> All { get { Load(); return new SortedDictionary<string, object>(values, StringComparer.Ordinal); } }
		internal static void Reset() { values = null; }

		static void Load()
		{
			if (values != null) return;
			values = new Dictionary<string, object>();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "int") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "float") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		public static void Save()
		{
			Load();
			var lines = new List<string>();
			foreach (var pair in values)
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				string v = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Escape(pair.Key) + "\t" + Escape(v));
			}
			System.IO.File.WriteAllLines(File, lines);
		}

		/// <summary>
		/// Each set rewrites PlayerPrefs.txt at once, where Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, object value) { Load(); values[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { Load(); return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { Load(); return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { Load(); return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { Load(); return values.ContainsKey(key); }
		public static void DeleteKey(string key) { Load(); if (values.Remove(key)) Save(); }
	}

	public static class Resources
	{
		public static Object[] FindObjectsOfTypeAll(Type type) { return (Object[])Engine.FindComponents(type, true); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	public static class Debug
	{
		public static void LogError(object message) { Player.Error(Convert.ToString(message, CultureInfo.InvariantCulture)); }
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename)
		{
			// The PNG is a blank image of the screen's size, not the rendered frame.
			var blank = new Texture2D(Screen.width, Screen.height);
			System.IO.File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), blank.EncodeToPNG());
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadAsync(sceneName); }
	}
}
