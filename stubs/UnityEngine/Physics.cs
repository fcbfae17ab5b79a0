// Stand-in for Unity's 2D physics, plain: colliders are unrotated boxes and circles scaled by their
// transform; a non-kinematic Rigidbody2D moves by its velocity (no gravity, nothing collides), and
// after the move, while its collider touches a solid collider of another object beneath it, ground
// friction takes 0.4 × |gravity.y| per second off its horizontal speed, down to 0; after each physics
// step the trigger messages go to both objects of each overlap that begins, goes on or ends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int m) { return new LayerMask { mask = m }; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		internal Vector2 Center
		{
			get { Vector3 s = transform.lossyScale, p = transform.position; return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y); }
		}
		internal virtual Vector2 HalfSize { get { return new Vector2(0, 0); } }
		internal virtual float Radius { get { return -1f; } }
		internal Vector2 Extents { get { return Radius >= 0 ? new Vector2(Radius, Radius) : HalfSize; } }
		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

		// The distance from a point to this shape (0 inside).
		internal float Distance(Vector2 p)
		{
			Vector2 c = Center;
			if (Radius >= 0) return Math.Max(0f, Vector2.Distance(p, c) - Radius);
			Vector2 h = HalfSize;
			float dx = Math.Max(Math.Abs(p.x - c.x) - h.x, 0f), dy = Math.Max(Math.Abs(p.y - c.y) - h.y, 0f);
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
		// Standing on o: side by side within o's width, and resting on or sunk into its top.
		internal bool StandsOn(Collider2D o)
		{
			Vector2 a = Center, b = o.Center, ha = Extents, hb = o.Extents;
			return a.y > b.y && Math.Abs(a.x - b.x) < ha.x + hb.x && a.y - b.y <= ha.y + hb.y + 1e-3f;
		}
		internal bool Overlaps(Collider2D o)
		{
			if (Radius >= 0) return o.Distance(Center) < Math.Max(Radius, 1e-6f);
			if (o.Radius >= 0) return o.Overlaps(this);
			Vector2 a = Center, b = o.Center, ha = HalfSize, hb = o.HalfSize;
			return Math.Abs(a.x - b.x) < ha.x + hb.x && Math.Abs(a.y - b.y) < ha.y + hb.y;
		}
		// Where a ray from the origin along the unit direction enters this shape, or -1.
		internal float Cast(Vector2 origin, Vector2 dir)
		{
			if (Distance(origin) == 0f) return 0f;
			Vector2 c = Center;
			if (Radius >= 0)
			{
				float ox = origin.x - c.x, oy = origin.y - c.y, bq = ox * dir.x + oy * dir.y, disc = bq * bq - (ox * ox + oy * oy - Radius * Radius);
				if (disc < 0) return -1f;
				float d = -bq - (float)Math.Sqrt(disc);
				return d >= 0 ? d : -1f;
			}
			Vector2 h = HalfSize;
			double near = double.NegativeInfinity, far = double.PositiveInfinity;
			float[] o = { origin.x - c.x, origin.y - c.y }, v = { dir.x, dir.y }, e = { h.x, h.y };
			for (int i = 0; i < 2; i++)
			{
				if (v[i] == 0) { if (Math.Abs(o[i]) > e[i]) return -1f; continue; }
				double t1 = (-e[i] - o[i]) / v[i], t2 = (e[i] - o[i]) / v[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? (float)near : -1f;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
		internal override Vector2 HalfSize { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		/// <summary>
		/// angularDrag is only stored here: Step turns the body by angularVelocity unchanged. Unity
		/// instead slows the spin by the angular drag on every step.
		/// </summary>
		public float angularDrag { get; set; }
		public bool isKinematic { get; set; }
		public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * Engine.fixedStep, velocity.y + force.y * Engine.fixedStep); }
	}

	public sealed class Collision2D
	{
		public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
		public GameObject gameObject { get; private set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		static readonly List<KeyValuePair<Collider2D, Collider2D>> contacts = new List<KeyValuePair<Collider2D, Collider2D>>();
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

		internal static void Clear() { contacts.Clear(); gravity = new Vector2(0, -9.81f); }

		static List<Collider2D> Colliders()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Live).ToList();
		}
		static bool InMask(Collider2D c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			return Colliders().FirstOrDefault(c => InMask(c, layerMask) && c.Distance(point) <= radius);
		}
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, ~(1 << 2)); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			float m = direction.magnitude;
			Vector2 dir = m == 0 ? direction : new Vector2(direction.x / m, direction.y / m);
			RaycastHit2D best = new RaycastHit2D();
			float bestDistance = float.PositiveInfinity;
			foreach (Collider2D c in Colliders())
			{
				float d = m == 0 ? (c.Distance(origin) == 0f ? 0f : -1f) : c.Cast(origin, dir);
				if (d < 0 || d > distance || d >= bestDistance || !InMask(c, layerMask)) continue;
				bestDistance = d;
				best = new RaycastHit2D { collider = c, point = new Vector2(origin.x + dir.x * d, origin.y + dir.y * d) };
			}
			return best;
		}

		internal static void Step(float dt)
		{
			List<Rigidbody2D> moved = new List<Rigidbody2D>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
				if (rb == null || rb.isKinematic || !go.activeInHierarchy) continue;
				moved.Add(rb);
				go.transform.position = new Vector3(go.transform.position.x + rb.velocity.x * dt, go.transform.position.y + rb.velocity.y * dt, go.transform.position.z);
				if (rb.angularVelocity != 0) go.transform.Rotate(new Vector3(0, 0, rb.angularVelocity * dt));
			}
			List<Collider2D> all = Colliders();
			List<Collider2D> solid = all.Where(c => !c.isTrigger).ToList();
			foreach (Rigidbody2D rb in moved)
			{
				if (!solid.Any(c => c.gameObject == rb.gameObject && solid.Any(o => o.gameObject != rb.gameObject && c.StandsOn(o)))) continue;
				float speed = Math.Max(Math.Abs(rb.velocity.x) - 0.4f * Math.Abs(gravity.y) * dt, 0f);
				rb.velocity = new Vector2(Math.Sign(rb.velocity.x) * speed, rb.velocity.y);
			}
			List<KeyValuePair<Collider2D, Collider2D>> now = new List<KeyValuePair<Collider2D, Collider2D>>();
			// Any two overlapping colliders on different objects make a pair here, as long as one
			// of them is a trigger, even when neither object has a Rigidbody2D. Unity sends
			// trigger messages only when at least one of the two objects has a Rigidbody2D.
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
						now.Add(new KeyValuePair<Collider2D, Collider2D>(all[i], all[j]));
			KeyValuePair<Collider2D, Collider2D>[] before = contacts.ToArray();
			contacts.Clear();
			contacts.AddRange(now);
			foreach (var p in before) if (!Has(now, p)) Send("OnTriggerExit2D", p);
			foreach (var p in now) Send(Has(before, p) ? "OnTriggerStay2D" : "OnTriggerEnter2D", p);
		}
		static bool Has(IEnumerable<KeyValuePair<Collider2D, Collider2D>> list, KeyValuePair<Collider2D, Collider2D> p)
		{
			return list.Any(q => (ReferenceEquals(q.Key, p.Key) && ReferenceEquals(q.Value, p.Value)) || (ReferenceEquals(q.Key, p.Value) && ReferenceEquals(q.Value, p.Key)));
		}
		// Trigger messages reach every MonoBehaviour of the object, disabled ones too, as in Unity.
		static void Send(string message, KeyValuePair<Collider2D, Collider2D> p)
		{
			Deliver(message, p.Key, p.Value);
			Deliver(message, p.Value, p.Key);
		}
		static void Deliver(string message, Collider2D to, Collider2D other)
		{
			if (to.destroyed || !to.gameObject.activeInHierarchy) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, message, other, true);
		}
	}
}
