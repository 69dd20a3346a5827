// Part of the plain stand-in for the Unity engine: Instantiate (clones an object tree with its components and serialized fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object Fresh = new object();

		internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			var src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				// Objects other than GameObjects and components get a shallow copy of every field,
				// so their arrays and lists are shared; Unity copies only serialized fields and
				// duplicates their arrays and lists.
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clone = CloneTree(src, map);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			clone.name = src.name + "(Clone)";
			var t = clone.tr;
			if (parent != null) parent.Adopt(t);
			else
			{
				t.localPosition = placed ? position : src.tr.position;
				t.localRotation = placed ? rotation : src.tr.rotation;
				clone.inScene = true;
				Engine.AddRoot(clone);
			}
			Engine.Sync(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject s, Dictionary<object, object> map)
		{
			var d = new GameObject(s.name, false) { tag = s.tag, active = s.active };
			map[s] = d;
			map[s.tr] = d.tr;
			d.tr.localPosition = s.tr.localPosition;
			d.tr.localRotation = s.tr.localRotation;
			d.tr.localScale = s.tr.localScale;
			foreach (var c in s.comps)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
				d.Attach(n);
				map[c] = n;
			}
			foreach (var ch in s.tr.children) if (!ch.go.destroyed) d.tr.Adopt(CloneTree(ch.go, map).tr);
			return d;
		}

		static bool Engine_(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != null && !Engine_(t); t = t.BaseType)
				foreach (var f in t.GetFields(All))
				{
					// Private fields are copied too, while Unity's Instantiate leaves private
					// fields without [SerializeField] at the new instance's own initial values.
					if (f.IsStatic || f.IsLiteral) continue;
					var v = Copy(f.GetValue(src), map);
					if (v != Fresh) f.SetValue(dst, v);
				}
		}

		// the value for the clone: references inside the tree point at the clones; arrays, lists and [Serializable] classes are copied;
		// what Unity does not serialize keeps the clone's own initial value
		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var done)) return done;
			var t = v.GetType();
			if (v is Object || v is string || t.IsPrimitive || t.IsEnum || t.IsValueType) return v;
			if (v is Array a)
			{
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map) is var x && x == Fresh ? null : x, i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (var e in (IList)v) { var x = Copy(e, map); n.Add(x == Fresh ? null : x); }
				return n;
			}
			if (Prefab.IsSerializableClass(t))
			{
				var n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				CopyFields(v, n, map);
				return n;
			}
			return Fresh;
		}
	}
}
