// Stand-in for the engine's 2D physics: colliders tested by their world bounds (circles against
// circles by distance), trigger messages after each physics step, rigidbody moves and shape casts.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal Vector3 Center { get { return transform.position; } }
		internal abstract Bounds WorldBounds(Vector3 shift);
		public Bounds bounds { get { return WorldBounds(Vector3.zero); } }
		internal bool Live { get { return !destroyed && isActiveAndEnabled && !gameObject.IsAsset; } }

		internal bool Touches(Collider2D other, Vector3 shift)
		{
			if (this is CircleCollider2D a && other is CircleCollider2D b)
				return (Center + shift - b.Center).magnitude <= a.WorldRadius + b.WorldRadius;
			// A box or polygon, even a rotated one, counts as its upright bounding box here, where
			// Unity tests the exact shapes.
			return WorldBounds(shift).Intersects(other.bounds);
		}

		// Sweeps this shape along the direction in small steps; each other collider is reported at
		// its first contact, nearest first.
		public int Cast(Vector2 direction, RaycastHit2D[] results, float distance)
		{
			Vector3 dir = ((Vector3)direction).normalized;
			var hits = new List<Collider2D>();
			int count = 0;
			const int steps = 20;
			for (int i = 0; i <= steps && count < results.Length; i++)
			{
				float d = distance * i / steps;
				foreach (Collider2D other in Physics2D.Colliders())
				{
					if (other.gameObject == gameObject || hits.Contains(other) || !Touches(other, dir * d)) continue;
					hits.Add(other);
					// The point is this collider's shifted center here, not the contact point on
					// the surface that Unity gives, and distance moves in twentieths of the cast
					// distance.
					results[count++] = new RaycastHit2D { collider = other, distance = d, point = Center + dir * d };
					if (count == results.Length) break;
				}
			}
			return count;
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Bounds WorldBounds(Vector3 shift) { return Physics2D.Box(this, size, shift); }
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		internal override Bounds WorldBounds(Vector3 shift) { float r = WorldRadius; return new Bounds(Center + shift, new Vector3(r * 2, r * 2, 0)); }
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		internal override Bounds WorldBounds(Vector3 shift)
		{
			if (points.Length == 0) return new Bounds(Center + shift, Vector3.zero);
			float x1 = float.MaxValue, y1 = float.MaxValue, x2 = float.MinValue, y2 = float.MinValue;
			foreach (Vector2 p in points)
			{
				Vector3 w = transform.TransformPoint(p) + shift;
				x1 = Mathf.Min(x1, w.x); y1 = Mathf.Min(y1, w.y); x2 = Mathf.Max(x2, w.x); y2 = Mathf.Max(y2, w.y);
			}
			return new Bounds(new Vector3((x1 + x2) / 2, (y1 + y2) / 2, 0), new Vector3(x2 - x1, y2 - y1, 0));
		}
	}

	public sealed class Rigidbody2D : Component
	{
		[System.NonSerialized] internal Vector2? moveTo;
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }
		public void MovePosition(Vector2 position) { moveTo = position; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
		public Vector2 point;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static List<Collider2D> Colliders()
		{
			var list = new List<Collider2D>();
			foreach (GameObject go in Engine.SceneObjects())
				foreach (Component c in go.components) if (c is Collider2D col && col.Live) list.Add(col);
			return list;
		}

		// The box's corners in the world, wrapped in an upright box.
		internal static Bounds Box(Collider2D c, Vector2 size, Vector3 shift)
		{
			float x1 = float.MaxValue, y1 = float.MaxValue, x2 = float.MinValue, y2 = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				var corner = new Vector2((i % 2 == 0 ? -0.5f : 0.5f) * size.x, (i < 2 ? -0.5f : 0.5f) * size.y);
				Vector3 w = c.transform.TransformPoint(corner) + shift;
				x1 = Mathf.Min(x1, w.x); y1 = Mathf.Min(y1, w.y); x2 = Mathf.Max(x2, w.x); y2 = Mathf.Max(y2, w.y);
			}
			return new Bounds(new Vector3((x1 + x2) / 2, (y1 + y2) / 2, 0), new Vector3(x2 - x1, y2 - y1, 0));
		}

		internal static void Step()
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && body.moveTo.HasValue) { body.position = body.moveTo.Value; body.moveTo = null; }
			}
			List<Collider2D> all = Colliders();
			var boxes = new Bounds[all.Count];
			var bodies = new bool[all.Count];
			for (int i = 0; i < all.Count; i++) { boxes[i] = all[i].bounds; bodies[i] = all[i].GetComponent<Rigidbody2D>() != null; }
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					// Pairs where neither collider is a trigger are skipped, so no OnCollision
					// messages are sent, unlike Unity.
					if (!(a.isTrigger || b.isTrigger) || !(bodies[i] || bodies[j]) || a.gameObject == b.gameObject) continue;
					if (!boxes[i].Intersects(boxes[j])) continue;
					if (a.Touches(b, Vector3.zero)) now.Add((a, b));
				}
			foreach (var pair in now)
			{
				string message = touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Tell(pair.Item1, pair.Item2, message);
				Tell(pair.Item2, pair.Item1, message);
			}
			// Pairs that stop touching are dropped with no message, unlike Unity, which sends
			// OnTriggerExit2D.
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell(Collider2D self, Collider2D other, string message)
		{
			if (!self.Live || !other.Live) return;
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour b && b.isActiveAndEnabled && !b.destroyed) Messages.Send(b, message, other);
		}

		internal static void Reset() { touching.Clear(); }
	}
}
