// Part of the plain stand-in for the Unity engine: builds objects from the prefab/scene text format, wires pure views, reads controllers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	internal static class Prefab
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			for (int round = 0; round < 4 && t == null; round++)
			{
				var loaded = AppDomain.CurrentDomain.GetAssemblies();
				foreach (var a in loaded)
				{
					t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
					if (t != null && typeof(Component).IsAssignableFrom(t)) break;
					t = null;
				}
				// the game's assemblies load lazily: load what the loaded ones reference and look again
				if (t == null)
					foreach (var a in loaded)
						foreach (var r in a.GetReferencedAssemblies())
							try { Assembly.Load(r); } catch (Exception) { }
			}
			return types[name] = t ?? throw new Exception("Unknown component type " + name);
		}

		internal static GameObject Template(string text) => Build(text, false)[0];

		// Builds the roots of the text; in the world (active, Awake/OnEnable) or as inactive templates outside it.
		internal static List<GameObject> Build(string text, bool inWorld)
		{
			var byPath = new Dictionary<string, GameObject>();
			var roots = new List<GameObject>();
			GameObject Obj(string path)
			{
				path = path.Trim();
				if (byPath.TryGetValue(path, out var go)) return go;
				int slash = path.LastIndexOf('/');
				go = new GameObject(path.Substring(slash + 1), false);
				if (slash < 0) roots.Add(go); else Obj(path.Substring(0, slash)).tr.Adopt(go.tr);
				return byPath[path] = go;
			}
			foreach (var raw in text.Split('\n'))
			{
				var line = raw.Trim();
				if (line.Length == 0 || line[0] == '#') continue;
				int i;
				if (line.EndsWith(" =")) line += " ";
				if ((i = line.IndexOf(" = ", StringComparison.Ordinal)) > 0) Assign(line.Substring(0, i), line.Substring(i + 3).Trim(), byPath);
				else if (line.EndsWith(" off")) Obj(line.Substring(0, line.Length - 4)).active = false;
				else if ((i = line.IndexOf(" @ ", StringComparison.Ordinal)) > 0) Obj(line.Substring(0, i)).tr.localPosition = (Vector3)Convert(line.Substring(i + 3), typeof(Vector3), byPath);
				else if ((i = line.LastIndexOf(" tag ", StringComparison.Ordinal)) > 0) Obj(line.Substring(0, i)).tag = line.Substring(i + 5).Trim();
				else if ((i = line.IndexOf(':')) > 0)
				{
					var go = Obj(line.Substring(0, i));
					foreach (var name in line.Substring(i + 1).Split(','))
						if (name.Trim().Length > 0 && name.Trim() != "Transform") go.Attach((Component)Activator.CreateInstance(FindType(name.Trim()), true));
				}
				else Obj(line);
			}
			foreach (var go in byPath.Values)
				foreach (var c in go.comps.ToArray())
					if (!IsView(c.GetType())) Wire(c, () => go, 0);
			setNull.Clear();
			if (inWorld)
			{
				foreach (var r in roots) { r.inScene = true; Engine.AddRoot(r); }
				foreach (var r in roots) Engine.Sync(r);
			}
			return roots;
		}

		// fields that a line sets to null: they stay null, as an empty reference does in Unity
		static readonly HashSet<(object, string)> setNull = new HashSet<(object, string)>();

		// "Path.Component.field[.field] = value"; the path may hold dots, so the longest path naming an object with that component wins
		static void Assign(string left, string value, Dictionary<string, GameObject> byPath)
		{
			var parts = left.Split('.');
			for (int k = parts.Length - 2; k >= 1; k--)
			{
				if (!byPath.TryGetValue(string.Join(".", parts, 0, k).Trim(), out var go)) continue;
				object target = null;
				foreach (var c in go.comps) if (c.GetType().Name == parts[k]) { target = c; break; }
				if (target == null) continue;
				for (int m = k + 1; m < parts.Length; m++)
				{
					var (type, get, set) = Member(target.GetType(), parts[m]);
					if (m == parts.Length - 1)
					{
						var v = Convert(value, type, byPath);
						if (v == null) setNull.Add((target, parts[m]));
						set(target, v);
						return;
					}
					var inner = get(target);
					if (inner == null) set(target, inner = Activator.CreateInstance(type, true));
					target = inner;
				}
			}
			throw new Exception("Cannot assign " + left);
		}

		static (Type, Func<object, object>, Action<object, object>) Member(Type t, string name)
		{
			for (var s = t; s != null; s = s.BaseType)
			{
				var f = s.GetField(name, All | BindingFlags.DeclaredOnly);
				if (f != null) return (f.FieldType, f.GetValue, f.SetValue);
				var p = s.GetProperty(name, All | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) return (p.PropertyType, p.GetValue, p.SetValue);
			}
			throw new Exception($"No field {name} in {t.Name}");
		}

		static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		static object Convert(string s, Type t, Dictionary<string, GameObject> byPath)
		{
			s = s.Trim();
			var elem = ElementType(t);
			if (elem != null && s.StartsWith("["))
			{
				var items = new List<object>();
				var inner = s.Substring(1, s.Length - 2).Trim();
				if (inner.Length > 0) foreach (var item in inner.Split(',')) items.Add(Convert(item, elem, byPath));
				IList list = t.IsArray ? Array.CreateInstance(elem, items.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Count; i++) if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
				return list;
			}
			if (t == typeof(string)) return (s.Length > 1 && s[0] == '"' && s[^1] == '"' ? s.Substring(1, s.Length - 2) : s).Replace("\\n", "\n");
			if (s == "null") return null;
			if (s.StartsWith("&"))
			{
				var path = s.Substring(1).Trim();
				var go = byPath.TryGetValue(path, out var g) ? g : Engine.Find(path) ?? throw new Exception("No object " + path);
				// a [Serializable] class of views: made anew, its views taken or made under that object
				if (IsSerializableClass(t)) { var o = Activator.CreateInstance(t, true); Wire(o, () => go, 1); return o; }
				return t.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(t);
			}
			if (t == typeof(bool)) return bool.Parse(s);
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
			{
				var f = new float[4];
				var ns = s.Trim('(', ')').Replace(',', ' ').Split(' ', StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < ns.Length && i < 4; i++) f[i] = float.Parse(ns[i].TrimEnd('f'), CultureInfo.InvariantCulture);
				if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
				if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
				return new Color(f[0], f[1], f[2], ns.Length > 3 ? f[3] : 1f);
			}
			if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(s.TrimEnd('f'), t, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t))
			{
				// an asset by its path under Resources (art gives a placeholder); a prefab for GameObject/component fields
				if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
				{
					var go = Resources.Load(s, typeof(GameObject)) as GameObject ?? throw new Exception("No prefab " + s);
					return t == typeof(GameObject) ? go : go.GetComponent(t);
				}
				return Resources.Load(s, t) ?? throw new Exception("No asset " + s);
			}
			throw new Exception($"Cannot read '{s}' as {t.Name}");
		}

		internal static object ParseArg(string arg)
		{
			if (arg == null) return null;
			if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
			if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
			return arg;
		}

		// ---- inspector wiring of pure views ----
		internal static bool IsView(Type t) => t.Assembly == typeof(GameObject).Assembly || t.Assembly.GetName().Name == "NGUI";
		internal static bool IsSerializableClass(Type t) => t.IsClass && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t)
			&& t.IsDefined(typeof(SerializableAttribute), false) && ElementType(t) == null && !typeof(Delegate).IsAssignableFrom(t);
		/// <summary>
		/// HideInInspector fields are skipped here, though Unity still serializes them, so they
		/// keep whatever their initializers set.
		/// </summary>
		internal static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(HideInInspector), false);

		static void Wire(object obj, Func<GameObject> holder, int depth)
		{
			if (depth > 4) return;
			for (var t = obj.GetType(); t != null && !IsView(t); t = t.BaseType)
				foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					var v = f.GetValue(obj);
					if (v == null && setNull.Contains((obj, f.Name))) continue;
					if (v == null) { v = MakeUp(f.FieldType, holder, f.Name, depth); if (v != null) f.SetValue(obj, v); }
					else Fill(v, f.FieldType, holder, f.Name, depth);
				}
		}

		static GameObject Child(Func<GameObject> holder, string name)
		{
			var h = holder();
			foreach (var c in h.tr.children) if (c.go.name == name) return c.go;
			var go = new GameObject(name, false);
			h.tr.Adopt(go.tr);
			return go;
		}

		static object MakeUp(Type t, Func<GameObject> holder, string name, int depth)
		{
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (ElementType(t) != null) return Activator.CreateInstance(t);
			// An empty GameObject or view-component field gets a child object named after the
			// field, unlike Unity, where an unassigned reference stays null. A null list entry
			// gets the same treatment, named like items[0].
			if (t == typeof(GameObject)) return Child(holder, name);
			if (typeof(Component).IsAssignableFrom(t) && IsView(t) && !t.IsAbstract && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour))
			{
				var go = Child(holder, name);
				var c = go.GetComponent(t);
				if (c == null) go.Attach(c = (Component)Activator.CreateInstance(t, true));
				return c;
			}
			if (IsSerializableClass(t) && t.GetConstructor(All, Type.EmptyTypes) != null)
			{
				var o = Activator.CreateInstance(t, true);
				GameObject group = null;
				Wire(o, () => group ??= Child(holder, name), depth + 1);
				return o;
			}
			return null;
		}

		static void Fill(object v, Type t, Func<GameObject> holder, string name, int depth)
		{
			if (v is IList list && ElementType(t) is Type elem)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] == null) list[i] = MakeUp(elem, holder, $"{name}[{i}]", depth);
					else if (IsSerializableClass(list[i].GetType())) { int n = i; GameObject g = null; Wire(list[i], () => g ??= Child(holder, $"{name}[{n}]"), depth + 1); }
				}
			}
			else if (IsSerializableClass(v.GetType())) { GameObject g = null; Wire(v, () => g ??= Child(holder, name), depth + 1); }
		}

		// ---- controllers: "Param=value: Method 0.3, Method2(0) 0.6" or "Trigger: Method 0.5" ----
		internal static RuntimeAnimatorController Controller(string text)
		{
			var rc = new RuntimeAnimatorController();
			foreach (var raw in text.Split('\n'))
			{
				var line = raw.Trim();
				int colon = line.IndexOf(':');
				if (line.Length == 0 || line[0] == '#' || colon < 0) continue;
				var head = line.Substring(0, colon);
				int eq = head.IndexOf('=');
				var l = new RuntimeAnimatorController.Line { param = (eq < 0 ? head : head.Substring(0, eq)).Trim(), value = eq < 0 ? null : head.Substring(eq + 1).Trim() };
				foreach (var call in line.Substring(colon + 1).Split(','))
				{
					var c = call.Trim();
					int sp = c.LastIndexOf(' ');
					if (c.Length == 0) continue;
					var m = sp < 0 ? c : c.Substring(0, sp).Trim();
					float delay = sp < 0 ? 0f : float.Parse(c.Substring(sp + 1), CultureInfo.InvariantCulture);
					string arg = null;
					int p = m.IndexOf('(');
					if (p >= 0) { arg = m.Substring(p + 1, m.IndexOf(')') - p - 1).Trim(); m = m.Substring(0, p).Trim(); }
					l.calls.Add((m, arg, delay));
				}
				rc.lines.Add(l);
			}
			return rc;
		}
	}
}
