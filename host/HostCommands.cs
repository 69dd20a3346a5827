// The host's part of Unity: builds the scenes from Scenes/*.scene and runs the commands wait, tap, key, screen, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Everything the Driver or these commands print collects in printed, and Start and Execute return
/// it through Take, which clears it, so each call returns only its own output.
/// </summary>
public static class HostCommands
{
	static readonly StringBuilder printed = new StringBuilder();
	/// <summary>
	/// Turns true once the Driver has a quit request, which ends the input loop in Program.
	/// </summary>
	public static bool Done => Driver.QuitRequested;

	public static string Start(string dataFolder, int seed)
	{
		Assembly.Load("Game");
		Assembly.Load("NGUI");
		Driver.Reset(dataFolder, seed);
		// Both hooks are set before Boot loads, so that scene's output and scene building already
		// come here.
		Driver.Output = Print;
		Driver.SceneBuilder = BuildScene;
		printed.Clear();
		Driver.LoadScene("Boot");
		return Take();
	}

	public static string Execute(string line)
	{
		// Runs of spaces count as one, and rest rejoins the words with single spaces, so "wait
		// 0.5" still parses.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", w.Skip(1));
		switch (w.Length == 0 ? "" : w[0])
		{
			case "": break;
			// Parsed with the invariant culture, so "0.5" reads the same under any locale; text
			// that isn't a number throws FormatException to the caller.
			case "wait": Driver.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "tap": Tap(w); break;
			case "key": Driver.PressKey(Enum.Parse<KeyCode>(rest, true)); Driver.Step(); break;
			case "screen":
				// With no argument every active root is shown; otherwise only the object Find
				// returns.
				if (rest == "") foreach (GameObject root in Driver.Roots.Where(r => r.activeSelf).ToList()) Show(root.transform, 0);
				else if (Find(rest) is GameObject go) Show(go.transform, 0);
				else Print("no object " + rest);
				break;
			case "quit": Application.Quit(); break; // as the app quits: OnApplicationQuit first
			default: Print("unknown command " + w[0] + " (wait, tap, key, screen, quit)"); break;
		}
		return Take();
	}

	static void BuildScene(string name)
	{
		string path = Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".scene");
		if (File.Exists(path)) Driver.Build(File.ReadAllText(path));
		else Print("scene " + name + " is not built yet");
	}

	static void Tap(string[] w)
	{
		// Words 1..k are tried as the object name, longest first, with word k+1 as the method and
		// the rest as its argument: "tap Start Button OnClick" tries "Start Button" with OnClick
		// before "Start" with method Button and argument "OnClick".
		for (int k = w.Length - 2; k >= 1; k--)
		{
			GameObject go = Find(string.Join(" ", w, 1, k));
			if (go == null) continue;
			string method = w[k + 1];
			// "Component.Method" calls that component's method alone, as a button aimed at one component does
			Component only = method.Contains('.') ? go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == method.Split('.')[0]) : null;
			if (only != null) method = method.Split('.')[1];
			if (k + 2 == w.Length) { if (only != null) Send(only, method, null); else go.SendMessage(method); return; }
			string arg = string.Join(" ", w.Skip(k + 2));
			// The argument type comes from the first one-parameter instance method of that name,
			// in component order, and stays null when none has one.
			Type type = (only != null ? new[] { only } : go.GetComponents<Component>())
				.Select(c => c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
				.Where(m => m != null && m.GetParameters().Length == 1)
				.Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
			// Enums parse case-insensitively and other non-string types convert with the invariant
			// culture, so "2.5" becomes 2.5 for a float parameter.
			object value = arg;
			// Object-like or unknown types read the argument as an object name: GameObject or
			// unknown gets the object, Transform its transform, any other component the first of
			// that type; an unknown type with no such object keeps the string.
			if (type == null || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject target = Find(arg);
				if (target != null) value = type == null || type == typeof(GameObject) ? target
					: type == typeof(Transform) ? target.transform
					: target.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
				else if (type != null) { Print("no object " + arg); return; }
			}
			else if (type.IsEnum) value = Enum.Parse(type, arg, true);
			else if (type != typeof(string)) value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
			if (only != null) Send(only, method, value); else go.SendMessage(method, value);
			return;
		}
		Print("no object " + string.Join(" ", w.Skip(1)));
	}

	static void Send(Component c, string method, object value)
	{
		// Non-public methods count too, and value is passed only when the method takes parameters.
		MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if (m == null) Print("no method " + method);
		else m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
	}

	// By name or path ("A/B" matches B under A), the first active match, else any match, inactive objects too.
	public static GameObject Find(string name)
	{
		// Slashes at either end are dropped, and parts are matched from the last one upward
		// through direct parents, so "A/B" needs no path to the root.
		string[] parts = name.Trim('/').Split('/');
		GameObject any = null;
		foreach (var (t, active) in Walk(Driver.Roots.Select(g => g.transform), true))
		{
			Transform p = t;
			int i = parts.Length - 1;
			while (i >= 0 && p != null && p.gameObject.name == parts[i]) { p = p.parent; i--; }
			if (i >= 0) continue;
			// The first active match in depth-first order returns at once; the first inactive
			// match is kept as the fallback.
			if (active) return t.gameObject;
			any ??= t.gameObject;
		}
		return any;
	}

	static IEnumerable<(Transform, bool)> Walk(IEnumerable<Transform> list, bool parentActive)
	{
		foreach (Transform t in list.ToList())
		{
			// An object counts as active only if it and every ancestor have activeSelf set.
			bool active = parentActive && t.gameObject.activeSelf;
			yield return (t, active);
			foreach (var c in Walk(t.Cast<Transform>(), active)) yield return c;
		}
	}

	/// <summary>
	/// One line per object, indented two spaces a level, with label text in quotes and sprite name
	/// in brackets; only active children are followed, but the starting object prints even if
	/// inactive.
	/// </summary>
	static void Show(Transform t, int depth)
	{
		UILabel label = t.GetComponent<UILabel>();
		UISprite sprite = t.GetComponent<UISprite>();
		Print(new string(' ', 2 * depth) + t.gameObject.name + (label != null ? " \"" + label.text + "\"" : "") + (sprite != null ? " [" + sprite.spriteName + "]" : ""));
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), depth + 1);
	}

	static void Print(string s) => printed.AppendLine(s);

	static string Take()
	{
		string s = printed.ToString();
		printed.Clear();
		return s;
	}
}
