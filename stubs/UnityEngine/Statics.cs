// Part of the plain stand-in for the Unity engine: Time, Random, Debug, PlayerPrefs, Application, Screen, Input, Android, enums, attributes, yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static float scale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with a fixed 0, so every run draws the same numbers, where Unity seeds its
		/// generator differently at each launch.
		/// </summary>
		internal static System.Random rng = new System.Random(0);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * value;
		public static float value => rng.Next(0, 16777217) / 16777216f;
		public static void InitState(int seed) => rng = new System.Random(seed);
	}

	public static class Debug
	{
		public static void Log(object message) => Driver.Output?.Invoke(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Driver.Output?.Invoke("Warning: " + (message?.ToString() ?? "Null"));
		public static void LogError(object message) => Driver.Output?.Invoke("Error: " + (message?.ToString() ?? "Null"));
	}

	// Kept in a text file "playerprefs.txt" under persistentDataPath, written on every change.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string File => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unesc(string s)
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
		internal static void Load()
		{
			values.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (var line in System.IO.File.ReadAllLines(File))
			{
				int t = line.IndexOf('\t');
				if (t > 0) values[Unesc(line.Substring(0, t))] = Unesc(line.Substring(t + 1));
			}
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			var b = new StringBuilder();
			foreach (var kv in values) b.Append(Esc(kv.Key)).Append('\t').Append(Esc(kv.Value)).Append('\n');
			System.IO.File.WriteAllText(File, b.ToString());
		}
		/// <summary>
		/// Writes the whole file on every set, where Unity's PlayerPrefs writes to disk only on
		/// Save or on quit.
		/// </summary>
		static void Set(string key, string value) { values[key] = value; Save(); }
		static string Get(string key) => values.TryGetValue(key, out var v) ? v : null;
		public static void SetString(string key, string value) => Set(key, "s" + value);
		public static void SetInt(string key, int value) => Set(key, "i" + value);
		public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) { var v = Get(key); return v != null && v[0] == 's' ? v.Substring(1) : defaultValue; }
		public static int GetInt(string key, int defaultValue) { var v = Get(key); return v != null && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { var v = Get(key); return v != null && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
	}

	public enum RuntimePlatform { Android = 11 }
	public enum SystemLanguage { English = 10, Japanese = 22, Korean = 23, Thai = 36, ChineseTraditional = 41 }

	public static class Application
	{
		internal static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static string persistentDataPath => dataPath;
		/// <summary>
		/// Fixed at Android, and the language below is fixed at English, where Unity reports the
		/// running device.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string loadedLevelName => Engine.sceneName;
		public static void Quit()
		{
			if (Driver.quit) return;
			Driver.quit = true;
			Engine.Message("OnApplicationQuit");
		}
		public static void OpenURL(string url) => Driver.Output?.Invoke("OpenURL " + url);
		public static void LoadLevel(string name) => Driver.LoadScene(name);
	}

	public enum ScreenOrientation { Portrait = 1 }
	public enum DeviceOrientation { Portrait = 1 }

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 screen, where Unity gives the real display size.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static DeviceOrientation deviceOrientation => DeviceOrientation.Portrait;
	}

	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }
		/// <summary>
		/// Ignores its arguments and returns default, where Unity calls the Java static method.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args) => default;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
