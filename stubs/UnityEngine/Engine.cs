// Part of the plain stand-in for the Unity engine: the world (root objects), engine messages, activation, coroutines, timers and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int readyFrame;
		internal float readyTime;
		internal Coroutine waitFor;
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Object> doomed = new List<Object>();
		internal static bool inFrame;
		internal static string sceneName = "";

		class Timer { public Object owner; public string key; public float at; public Action act; }

		internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) => roots.Remove(go);

		// every live object of the world, depth first (only active ones unless all)
		internal static List<GameObject> AllObjects(bool all)
		{
			var list = new List<GameObject>();
			void Walk(GameObject go)
			{
				if (go.destroyed || (!all && !go.active)) return;
				list.Add(go);
				foreach (var c in go.tr.children) Walk(c.go);
			}
			foreach (var r in roots.ToArray()) Walk(r);
			return list;
		}

		// by name, or by a path "A/B/C" ("/A/B/C": from a root); active objects only
		internal static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			var parts = name.TrimStart('/').Split('/', 2);
			foreach (var go in AllObjects(false))
			{
				if (go.name != parts[0] || (rooted && go.tr.parent != null)) continue;
				var t = parts.Length == 1 ? go.tr : go.tr.Find(parts[1]);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		// ---- messages found by name (private ones too), on MonoBehaviours ----
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

		static MethodInfo Method(Type type, string name, object arg, bool hasArg)
		{
			var key = (type, name, hasArg ? arg?.GetType() ?? typeof(void) : null);
			if (methods.TryGetValue(key, out var found)) return found;
			MethodInfo none = null, one = null;
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.ContainsGenericParameters) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0) none ??= m;
					else if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) one ??= m;
				}
			return methods[key] = one ?? none;
		}

		internal static bool HasMethod(Component c, string name) => c is MonoBehaviour && Method(c.GetType(), name, null, false) != null;

		// Calls the method; a returned IEnumerator is started as a coroutine. Exceptions are logged, as Unity does.
		internal static object Invoke(MonoBehaviour c, string name, object arg, bool hasArg, out bool found)
		{
			var m = Method(c.GetType(), name, arg, hasArg);
			found = m != null;
			if (m == null) return null;
			try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		internal static bool Call(Component c, string name, object arg, bool hasArg)
		{
			if (!(c is MonoBehaviour mb) || c.Dead) return false;
			var r = Invoke(mb, name, arg, hasArg, out bool found);
			if (r is IEnumerator e && found) StartCoroutine(mb, e, null);
			return found;
		}

		// as in Unity, messages are not sent to inactive objects
		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (go.Dead || !go.activeInHierarchy) return;
			bool any = false;
			foreach (var c in go.comps.ToArray()) any |= Call(c, name, arg, hasArg);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError($"SendMessage {name} has no receiver! ({go.name})");
		}

		// ---- activation: Awake / OnEnable / OnDisable as the object's active state changes ----
		internal static void Sync(GameObject go)
		{
			if (go.destroyed) return;
			foreach (var c in go.comps.ToArray()) SyncComponent(c);
			foreach (var t in go.tr.children.ToArray()) Sync(t.go);
		}

		internal static void SyncComponent(Component c)
		{
			if (c.Dead) return;
			var go = c.go;
			if (!c.awoken && go.activeInHierarchy) { c.awoken = true; Call(c, "Awake", null, false); }
			bool want = c.awoken && !c.Dead && go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
			if (want && !c.on) { c.on = true; c.OnEngineEnable(); Call(c, "OnEnable", null, false); }
			else if (!want && c.on) { c.on = false; c.OnEngineDisable(); Call(c, "OnDisable", null, false); }
			if (!go.activeInHierarchy && c is MonoBehaviour m) StopCoroutines(m, x => true);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (owner.Dead || !owner.go.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.go?.name}' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine, method = method };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (var co in coroutines)
				if (co.owner == (object)owner && !co.done && which(co)) co.done = true;
		}

		static bool Ready(Coroutine co) => !co.done && Time.frameCount >= co.readyFrame && Time.time >= co.readyTime && (co.waitFor == null || co.waitFor.done);

		static void Advance(Coroutine co)
		{
			co.waitFor = null;
			while (co.stack.Count > 0)
			{
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogError(ex); co.done = true; return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				co.readyFrame = Time.frameCount + 1;
				co.readyTime = 0f;
				switch (e.Current)
				{
					case IEnumerator inner: co.stack.Push(inner); continue;
					case WaitForSeconds w: co.readyTime = Time.time + w.seconds; return;
					case Coroutine c: if (c.done) continue; co.waitFor = c; return;
					// Any other yielded value, including null, WaitForEndOfFrame or
					// WaitForFixedUpdate, resumes on the next frame after Update; Unity resumes
					// WaitForEndOfFrame at the end of the same frame and WaitForFixedUpdate after
					// the next physics step.
					default: return;
				}
			}
			co.done = true;
		}

		// ---- timers: Invoke, Destroy(obj, t), animation events ----
		internal static void Schedule(Object owner, float delay, string key, Action act) =>
			timers.Add(new Timer { owner = owner, key = key, at = Time.time + delay, act = act });
		internal static void Unschedule(Object owner, string key) => timers.RemoveAll(t => t.owner == (object)owner && (key == null || t.key == key));

		// ---- destruction ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			if (t > 0f) Schedule(null, t, null, () => Destroy(obj, 0f));
			else if (!doomed.Contains(obj)) doomed.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			// A Transform falls through to the last branch and is just marked destroyed, so it
			// then compares equal to null; Unity instead refuses to destroy a Transform and logs
			// an error.
			if (obj is GameObject go)
			{
				if (go.tr.parent is Transform p) p.children.Remove(go.tr); else roots.Remove(go);
				go.active = false;
				TearDown(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				bool was = c.awoken;
				c.go.comps.Remove(c);
				if (c.on) { c.on = false; c.OnEngineDisable(); Call(c, "OnDisable", null, false); }
				c.destroyed = true;
				if (was) Invoke(c as MonoBehaviour, "OnDestroy");
				Forget(c);
			}
			else obj.destroyed = true;
		}

		static void Invoke(MonoBehaviour m, string name) { if (m is not null) Invoke(m, name, null, false, out _); }

		static void TearDown(GameObject go)
		{
			foreach (var c in go.comps.ToArray())
				if (c.on) { c.on = false; c.OnEngineDisable(); Call(c, "OnDisable", null, false); }
			foreach (var t in go.tr.children.ToArray()) TearDown(t.go);
			go.destroyed = true;
			foreach (var c in go.comps.ToArray())
			{
				c.destroyed = true;
				if (c.awoken) Invoke(c as MonoBehaviour, "OnDestroy");
				Forget(c);
			}
		}

		static void Forget(Component c)
		{
			if (c is MonoBehaviour m) StopCoroutines(m, x => true);
			Unschedule(c, null);
		}

		internal static void Keep(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.go;
			if (go != null) go.tr.root.go.kept = true;
		}

		// drops every root (all, or those not kept by DontDestroyOnLoad)
		internal static void Clear(bool all)
		{
			foreach (var r in roots.ToArray()) if (all || !r.kept) DestroyNow(r);
		}

		internal static void Reset()
		{
			Clear(true);
			roots.Clear();
			coroutines.Clear();
			timers.Clear();
			doomed.Clear();
			Physics.Reset();
			sceneName = "";
		}

		// ---- one frame ----
		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in AllObjects(false)) foreach (var c in go.comps) if (c is MonoBehaviour m) list.Add(m);
			return list;
		}

		internal static void Message(string name) => Message(name, false);
		static void Message(string name, bool startedOnly)
		{
			foreach (var m in Live())
				if (m.on && (m.started || !startedOnly) && !m.Dead && HasMethod(m, name)) Call(m, name, null, false);
		}

		internal static void Frame()
		{
			inFrame = true;
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (var m in Live())
					if (m.on && !m.started && !m.Dead) { m.started = true; any = true; Call(m, "Start", null, false); }
				if (!any) break;
			}
			// FixedUpdate and the physics step run exactly once per frame whenever time is not
			// stopped; Unity runs them on a fixed timestep, so a frame may have none or several.
			if (Time.timeScale > 0f)
			{
				Message("FixedUpdate", true);
				Physics.Step();
			}
			Message("Update", true);

			foreach (var co in coroutines.ToArray())
				if (Ready(co) && !co.owner.Dead && co.owner.go.activeInHierarchy) Advance(co);
				else if (co.owner.Dead) co.done = true;
			coroutines.RemoveAll(c => c.done);
			foreach (var t in timers.ToArray())
				if (t.at <= Time.time && timers.Remove(t) && !(t.owner is Object o && o.Dead)) t.act();

			Message("LateUpdate", true);
			while (doomed.Count > 0)
			{
				var all = doomed.ToArray();
				doomed.Clear();
				foreach (var o in all) DestroyNow(o);
			}
			inFrame = false;
		}
	}
}
