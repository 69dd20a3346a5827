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
		public static float realtimeSinceStartup => unscaledTime;
		public static float timeSinceLevelLoad => time - Engine.levelLoadTime;
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
	}

	public static class Random
	{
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
		public static void LogException(Exception e) => LogError(e);
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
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
		static void Set(string key, string value) { values[key] = value; Save(); }
		static string Get(string key) => values.TryGetValue(key, out var v) ? v : null;
		public static void SetString(string key, string value) => Set(key, "s" + value);
		public static void SetInt(string key, int value) => Set(key, "i" + value);
		public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) { var v = Get(key); return v != null && v[0] == 's' ? v.Substring(1) : defaultValue; }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) { var v = Get(key); return v != null && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue; }
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) { var v = Get(key); return v != null && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage { English = 10, Japanese = 22, Korean = 23, Thai = 36, Unknown = 42 }

	public static class Application
	{
		internal static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static string persistentDataPath => dataPath;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isMobilePlatform => true;
		public static int targetFrameRate { get; set; } = 30;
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

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
		public static float dpi => 320f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetKey(KeyCode key) => down.Contains(key);
		public static DeviceOrientation deviceOrientation => DeviceOrientation.Portrait;
		public static int touchCount => 0;
		public static Vector3 mousePosition => Vector3.zero;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static bool GetMouseButton(int button) => false;
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => default;
		public void Call(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) => default;
		public void CallStatic(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) => default;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => true;
		public float progress => 1f;
		public bool allowSceneActivation { get; set; } = true;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } public RequireComponent(Type t0, Type t1) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
