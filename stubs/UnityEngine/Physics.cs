// Part of the plain stand-in for the Unity engine: gravity and velocity at FixedUpdate, landing on colliders, OnCollisionEnter2D.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Reset() => touching.Clear();

		struct Box { public float x0, y0, x1, y1; }

		static Box BoxOf(Collider2D c)
		{
			var s = c.transform.lossyScale;
			var p = c.transform.TransformPoint(c.offset);
			float hx, hy;
			// Circles are tested as squares whose half-side is the radius times the larger scale,
			// unlike Unity's round circle colliders.
			if (c is CircleCollider2D cc) hx = hy = cc.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			else
			{
				var size = c is BoxCollider2D b ? b.size : Vector2.one;
				hx = size.x * Mathf.Abs(s.x) / 2f; hy = size.y * Mathf.Abs(s.y) / 2f;
			}
			return new Box { x0 = p.x - hx, y0 = p.y - hy, x1 = p.x + hx, y1 = p.y + hy };
		}

		static bool Dynamic(Rigidbody2D r) => r != null && !r.isKinematic;

		internal static void Step()
		{
			float dt = Time.deltaTime;
			var objects = Engine.AllObjects(false);
			var colliders = new List<Collider2D>();
			var before = new Dictionary<Rigidbody2D, float>();
			foreach (var go in objects)
				foreach (var c in go.comps.ToArray())
				{
					if (c is Rigidbody2D r && Dynamic(r))
					{
						before[r] = r.transform.position.y;
						r.velocity += Physics2D.gravity * dt;
						r.transform.position += (Vector3)(r.velocity * dt);
					}
					else if (c is Rigidbody b && !b.isKinematic)
					{
						if (b.useGravity) b.velocity += gravity * dt;
						// 3D bodies only fall and move here, with no collisions, unlike Unity.
						b.transform.position += b.velocity * dt;
					}
					else if (c is Collider2D col && col.enabled) colliders.Add(col);
				}

			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					// Two dynamic bodies overlap without being pushed apart here, unlike Unity,
					// where they are separated; only Land moves a body out of a collider.
					if ((ra != null && ra == rb) || !(Dynamic(ra) || Dynamic(rb))) continue;
					Box ba = BoxOf(a), bb = BoxOf(b);
					const float eps = 0.001f;
					if (ba.x0 > bb.x1 + eps || bb.x0 > ba.x1 + eps || ba.y0 > bb.y1 + eps || bb.y0 > ba.y1 + eps) continue;
					Land(ra, rb, ba, bb, before);
					Land(rb, ra, bb, ba, before);
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Engine.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D(), true, SendMessageOptions.DontRequireReceiver);
					Engine.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D(), true, SendMessageOptions.DontRequireReceiver);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		// a falling dynamic body that came from above a non-dynamic collider rests on its top
		static void Land(Rigidbody2D r, Rigidbody2D other, Box mine, Box below, Dictionary<Rigidbody2D, float> before)
		{
			if (!Dynamic(r) || Dynamic(other) || r.velocity.y > 0f || !before.TryGetValue(r, out float y0)) return;
			float bottomBefore = mine.y0 + (y0 - r.transform.position.y);
			if (bottomBefore < below.y1 - 0.01f) return;
			r.transform.position += new Vector3(0f, below.y1 - mine.y0, 0f);
			r.velocity = new Vector2(r.velocity.x, 0f);
		}
	}
}
