// Part of the plain stand-in for the Unity engine: Resources.Load over the files under Driver.ResourcesPath.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		internal static void Reset() => cache.Clear();

		// folders the game loads art from without naming its type: missing art there is a placeholder of that kind
		static readonly Dictionary<string, Type> artFolders = new Dictionary<string, Type>
		{
			["Sound"] = typeof(AudioClip), ["Sounds"] = typeof(AudioClip), ["Sprites"] = typeof(Sprite), ["Textures"] = typeof(Texture2D),
		};

		static bool IsArt(Type t) => typeof(Sprite).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t);

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance)
		{
			var key = path + "|" + systemTypeInstance.Name;
			if (cache.TryGetValue(key, out var found)) return found;
			var file = Path.Combine(Driver.ResourcesPath, path);
			string name = Path.GetFileName(path);
			Object o = null;
			int slash = path.IndexOf('/');
			if (systemTypeInstance == typeof(Object) && slash > 0 && artFolders.TryGetValue(path.Substring(0, slash), out var art)) systemTypeInstance = art;
			// Sprites, textures and sounds always come back as a new empty object whether or not a
			// file exists; Unity loads the asset or returns null. A Texture request gives a
			// Texture2D.
			if (IsArt(systemTypeInstance))
				o = (Object)Activator.CreateInstance(systemTypeInstance == typeof(Texture) ? typeof(Texture2D) : systemTypeInstance);
			else if (File.Exists(file + ".prefab") && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
				o = Prefab.Template(File.ReadAllText(file + ".prefab"));
			else if (File.Exists(file + ".controller") && systemTypeInstance.IsAssignableFrom(typeof(RuntimeAnimatorController)))
				o = Prefab.Controller(File.ReadAllText(file + ".controller"));
			else if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				foreach (var ext in new[] { ".csv", ".txt", ".bytes", ".json", ".xml" })
					if (File.Exists(file + ext)) { o = new TextAsset { text = File.ReadAllText(file + ext) }; break; }
			if (o != null) o.name = name;
			return cache[key] = o;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}
}
