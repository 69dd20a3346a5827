// Part of the plain stand-in for the Unity engine: the built-in components and assets (camera, renderers, audio, physics, animator).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (var go in Engine.AllObjects(false))
					if (go.tag == "MainCamera") { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		public float orthographicSize { get; set; } = 5f;
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		/// <summary>
		/// Every camera works as orthographic here; Unity projects with perspective unless
		/// Camera.orthographic is set.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(l.x / (2f * orthographicSize * aspect) + 0.5f, l.y / (2f * orthographicSize) + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var l = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z);
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);
		public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
		public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Sprite : Object
	{
		public Bounds bounds { get; set; } = new Bounds(new Vector3(1f, 1f, 0f));
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
		public override string ToString() => text;
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float playedAt;
		bool playing, paused;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying => playing && !paused && clip != null && Time.unscaledTime - playedAt < clip.length;
		public void Play()
		{
			playing = true; paused = false; playedAt = Time.unscaledTime;
			if (clip != null) Driver.PlayedClips.Add(clip.name);
		}
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (isPlaying) paused = true; }
		internal override void OnEngineEnable() { if (playOnAwake && clip != null) Play(); }
		internal override void OnEngineDisable() => Stop();
	}

	public class ParticleSystem : Component
	{
		float playedAt;
		bool playing;
		public float duration { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying => playing && Time.time - playedAt < duration;
		public void Play() { playing = true; playedAt = Time.time; }
		public void Stop() => playing = false;
		internal override void OnEngineEnable() { if (playOnAwake) Play(); }
		internal override void OnEngineDisable() => Stop();
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }
		/// <summary>
		/// Velocity changes at once by force times the fixed step, as for a mass of 1; Unity
		/// divides by the body's mass and applies the force at the next physics step.
		/// </summary>
		public void AddForce(Vector2 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
	}
	public class BoxCollider : Collider { }

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
	}

	public class Collision2D { }

	public class RuntimeAnimatorController : Object
	{
		// One line of the controller file: a parameter value (or a trigger when value is null) and the methods it calls.
		internal class Line { public string param, value; public List<(string method, string arg, float delay)> calls = new(); }
		internal readonly List<Line> lines = new List<Line>();
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		RuntimeAnimatorController controller;
		/// <summary>
		/// Here speed is only checked to be above zero when an event fires, so it can stop events
		/// but never retimes them; Unity's Animator.speed scales the playback rate.
		/// </summary>
		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get => controller;
			set { if (controller == value) return; controller = value; Engine.Unschedule(this, null); }
		}
		// the default state: the controller's "Entry" line, played when the animator is enabled and again at its end
		internal override void OnEngineEnable() => Fire("Entry", null);
		public void SetInteger(string name, int value) => Set(name, value, value.ToString());
		public void SetBool(string name, bool value) => Set(name, value, value ? "true" : "false");
		/// <summary>
		/// A trigger acts at once and is not stored, where Unity keeps it set until a transition
		/// uses it or ResetTrigger clears it.
		/// </summary>
		public void SetTrigger(string name) => Fire(name, null);

		void Set(string name, object value, string text)
		{
			bool same = parameters.TryGetValue(name, out var old) && old.Equals(value);
			parameters[name] = value;
			if (!same) Fire(name, text);
		}

		// A parameter value that changes the state (a controller line, which may call nothing) replaces the pending events by its own.
		// The controller's line for this parameter value (or trigger) schedules its methods as animation events.
		void Fire(string name, string value)
		{
			if (controller == null || go == null) return;
			foreach (var line in controller.lines)
			{
				if (line.param != name || !string.Equals(line.value, value, System.StringComparison.OrdinalIgnoreCase)) continue;
				Engine.Unschedule(this, null);
				foreach (var (method, arg, delay) in line.calls)
					Engine.Schedule(this, delay, method, () => { if (isActiveAndEnabled && speed > 0f) Engine.SendMessage(go, method, Prefab.ParseArg(arg), arg != null, SendMessageOptions.RequireReceiver); });
				// the default state repeats: it starts again at its last event
				if (name == "Entry" && line.calls.Count > 0) Engine.Schedule(this, line.calls[^1].delay, null, () => Fire(name, null));
				return;
			}
		}
	}
}
