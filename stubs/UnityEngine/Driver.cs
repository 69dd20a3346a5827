// Part of the plain stand-in for the Unity engine: the stand-in's own driver (not Unity API) that the host and tests call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Driver
	{
		internal static bool quit;
		static string pendingScene;

		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Action<string> SceneBuilder;
		public static Action<string> Output = Console.WriteLine;
		public static bool QuitRequested => quit;
		public static IEnumerable<GameObject> Roots => Engine.roots.FindAll(r => !r.destroyed);
		// the names of the audio clips played since Reset (the stand-in's record of what was heard)
		public static readonly List<string> PlayedClips = new List<string>();

		public static void Reset(string persistentDataPath, int seed)
		{
			Engine.Reset();
			Resources.Reset();
			Application.dataPath = persistentDataPath;
			Directory.CreateDirectory(persistentDataPath);
			PlayerPrefs.Load();
			Random.InitState(seed);
			Time.frameCount = 0;
			Time.time = Time.unscaledTime = 0f;
			Time.timeScale = 1f;
			Time.deltaTime = Time.unscaledDeltaTime = 1f / 30f;
			Input.pressed.Clear();
			Input.down.Clear();
			PlayedClips.Clear();
			pendingScene = null;
			quit = false;
		}

		// what Application.LoadLevel does; inside a frame it happens at the end of that frame
		public static void LoadScene(string name)
		{
			if (Engine.inFrame) { pendingScene = name; return; }
			Engine.Clear(false);
			Engine.sceneName = name;
			SceneBuilder?.Invoke(name);
		}

		public static void Step()
		{
			Time.frameCount++;
			// Each Step is one frame of exactly 1/30 s scaled by timeScale, unlike Unity's
			// measured frame time.
			Time.unscaledDeltaTime = 1f / 30f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.time += Time.deltaTime;
			Input.down.Clear();
			Input.down.UnionWith(Input.pressed);
			Input.pressed.Clear();
			Engine.Frame();
			Input.down.Clear();
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 30f); i > 0; i--) Step();
		}

		public static void PressKey(KeyCode key) => Input.pressed.Add(key);

		public static List<GameObject> Build(string text) => Prefab.Build(text, true);
	}
}
