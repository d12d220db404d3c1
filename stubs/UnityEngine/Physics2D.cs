// Stand-in for the Unity engine's 2D physics (UnityEngine): plain, in world units, with no rotation
// or scale. Bodies fall, land on solid colliders that no body carries, and triggers report when two
// colliders begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		Vector2 force;

		/// <summary>
		/// Joins the velocity at the next step.
		/// </summary>
		public void AddForce(Vector2 force)
		{
			this.force += force;
		}

		internal void Step()
		{
			velocity += force / mass * Host.FrameTime;
			force = new Vector2();
			// Gravity is fixed at -9.81 on y here, whereas Unity reads the settable
			// Physics2D.gravity.
			velocity.y += -9.81f * gravityScale * Host.FrameTime;
			transform.position = transform.position + (Vector3)(velocity * Host.FrameTime);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal Vector2 center
		{
			get { return (Vector2)transform.position + offset; }
		}

		internal bool Live
		{
			get { return enabled && !destroyed && go.activeInHierarchy; }
		}

		/// <summary>
		/// The nearest body on this object or a parent.
		/// </summary>
		internal Rigidbody2D body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D found = t.gameObject.GetComponent<Rigidbody2D>();
					if (found != null)
					{
						return found;
					}
				}
				return null;
			}
		}

		internal virtual Vector2 halfExtents
		{
			get { return new Vector2(); }
		}

		internal virtual bool Overlaps(Vector2 point, float radius)
		{
			return false;
		}

		internal bool Overlaps(Collider2D other)
		{
			if (other is CircleCollider2D circle)
			{
				return Overlaps(circle.center, circle.radius);
			}
			if (this is CircleCollider2D)
			{
				return other.Overlaps(this);
			}
			Vector2 a = halfExtents;
			Vector2 b = other.halfExtents;
			return Math.Abs(center.x - other.center.x) < a.x + b.x && Math.Abs(center.y - other.center.y) < a.y + b.y;
		}

		/// <summary>
		/// The distance along the ray at which it first meets this collider, or null.
		/// </summary>
		internal virtual float? Hit(Vector2 origin, Vector2 direction)
		{
			Vector2 h = halfExtents;
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			float[] o = { origin.x - center.x, origin.y - center.y };
			float[] d = { direction.x, direction.y };
			float[] e = { h.x, h.y };
			for (int i = 0; i < 2; i++)
			{
				if (d[i] == 0)
				{
					if (Math.Abs(o[i]) >= e[i])
					{
						return null;
					}
					continue;
				}
				float t1 = (-e[i] - o[i]) / d[i];
				float t2 = (e[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && far >= 0 ? Math.Max(near, 0) : (float?)null;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 halfExtents
		{
			get { return size / 2; }
		}

		internal override bool Overlaps(Vector2 point, float radius)
		{
			float dx = point.x - Math.Clamp(point.x, center.x - size.x / 2, center.x + size.x / 2);
			float dy = point.y - Math.Clamp(point.y, center.y - size.y / 2, center.y + size.y / 2);
			return dx * dx + dy * dy < radius * radius;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 halfExtents
		{
			get { return new Vector2(radius, radius); }
		}

		internal override bool Overlaps(Vector2 point, float radius)
		{
			float dx = point.x - center.x;
			float dy = point.y - center.y;
			return dx * dx + dy * dy < (this.radius + radius) * (this.radius + radius);
		}

		internal override float? Hit(Vector2 origin, Vector2 direction)
		{
			float ox = origin.x - center.x;
			float oy = origin.y - center.y;
			float a = direction.x * direction.x + direction.y * direction.y;
			float b = ox * direction.x + oy * direction.y;
			float c = ox * ox + oy * oy - radius * radius;
			float disc = b * b - a * c;
			if (disc < 0)
			{
				return null;
			}
			float far = (-b + (float)Math.Sqrt(disc)) / a;
			return far < 0 ? (float?)null : Math.Max((-b - (float)Math.Sqrt(disc)) / a, 0);
		}
	}

	/// <summary>
	/// This class has no members here, while Unity's carries the other collider, the contacts and
	/// the relative velocity.
	/// </summary>
	public class Collision2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders(int layerMask = -1)
		{
			return Host.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
				.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			return Colliders(layerMask).FirstOrDefault(c => c.Overlaps(point, radius));
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Collider2D nearest = null;
			float best = distance;
			foreach (Collider2D collider in Colliders(layerMask))
			{
				float? t = collider.Hit(origin, direction);
				if (t.HasValue && t.Value <= best)
				{
					best = t.Value;
					nearest = collider;
				}
			}
			// Only the collider is filled in here; Unity's hit also reports the point, normal,
			// distance and fraction.
			return new RaycastHit2D { collider = nearest };
		}

		/// <summary>
		/// Moves the bodies, lands them on solid colliders that no body carries, then sends
		/// OnTriggerEnter2D to both objects of each pair that began to overlap.
		/// </summary>
		internal static void Step()
		{
			List<Collider2D> colliders = Colliders();
			Dictionary<Collider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, c => c.body);
			// Bodies are stopped only when falling onto the top of a solid collider that no body
			// carries, so they pass sideways through walls and through each other, unlike Unity,
			// which resolves contacts in every direction and sends OnCollisionEnter2D.
			List<Collider2D> ground = colliders.Where(c => !c.isTrigger && bodies[c] == null).ToList();
			foreach (Rigidbody2D body in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
			{
				List<Collider2D> feet = colliders.Where(c => !c.isTrigger && bodies[c] == body).ToList();
				float before = feet.Count == 0 ? 0 : feet.Min(c => c.center.y - c.halfExtents.y);
				body.Step();
				if (feet.Count == 0 || body.velocity.y > 0)
				{
					continue;
				}
				float after = feet.Min(c => c.center.y - c.halfExtents.y);
				float left = feet.Min(c => c.center.x - c.halfExtents.x);
				float right = feet.Max(c => c.center.x + c.halfExtents.x);
				float? top = ground.Where(g => g.center.x - g.halfExtents.x < right && g.center.x + g.halfExtents.x > left)
					.Select(g => g.center.y + g.halfExtents.y)
					.Where(t => before >= t - 0.001f && after < t)
					.Select(t => (float?)t).Max();
				if (top.HasValue)
				{
					body.transform.position = body.transform.position + new Vector3(0, top.Value - after, 0);
					body.velocity.y = 0;
				}
			}

			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D)> begun = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i];
					Collider2D b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && (bodies[a] != null || bodies[b] != null) && bodies[a] != bodies[b] && a.Overlaps(b))
					{
						now.Add((a, b));
						if (!touching.Contains((a, b)))
						{
							begun.Add((a, b));
						}
					}
				}
			}
			// Pairs that stop overlapping are simply dropped from this set, with no
			// OnTriggerExit2D, and no OnTriggerStay2D is ever sent, both of which Unity does.
			touching = now;
			foreach ((Collider2D a, Collider2D b) in begun)
			{
				if (a.Live && b.Live)
				{
					Host.SendTrigger(a, b);
				}
				if (a.Live && b.Live)
				{
					Host.SendTrigger(b, a);
				}
			}
		}
	}
}
