// Stand-in for the Unity engine (not Unity's code, no physics solver): 2D bodies, colliders and joints keep
// the values set on them; Physics2D hit-tests the active collider shapes. The host sends trigger and
// collision messages itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Collider2D subclasses supply bounds and OverlapPoint, and Physics2D filters active colliders
	/// by layer mask and trigger flag, then hit-tests them with only those two members.
	/// </summary>
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1f, gravityScale = 1f, inertia = 1f;
		public bool isKinematic, fixedAngle;
		/// <summary>
		/// Both modes change velocity at once in this stub, whereas Unity adds the force to the
		/// body and applies it in the next physics step.
		/// </summary>
		public void AddForce(Vector2 f, ForceMode2D mode) { if (isKinematic) return; velocity += f / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public virtual bool OverlapPoint(Vector2 p) { return enabled && gameObject.activeInHierarchy && bounds.Contains(new Vector3(p.x, p.y, bounds.center.z)); }
		internal static Vector3 Scale(Transform t) { Vector3 s = t.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 1); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one, offset;
		public Vector2 center { get { return offset; } }
		public override Bounds bounds
		{
			get { Vector3 s = Scale(transform); return new Bounds(transform.TransformPoint(offset), new Vector3(size.x * s.x, size.y * s.y, 0)); }
		}
		public override bool OverlapPoint(Vector2 p)
		{
			if (!enabled || !gameObject.activeInHierarchy) return false;
			Vector3 l = transform.InverseTransformPoint(new Vector3(p.x, p.y, transform.position.z)) - (Vector3)offset;
			return Mathf.Abs(l.x) <= size.x / 2f && Mathf.Abs(l.y) <= size.y / 2f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 offset;
		public Vector2 center { get { return offset; } }
		float WorldRadius { get { Vector3 s = Scale(transform); return radius * Mathf.Max(s.x, s.y); } }
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(offset), new Vector3(2 * r, 2 * r, 0)); } }
		public override bool OverlapPoint(Vector2 p)
		{
			if (!enabled || !gameObject.activeInHierarchy) return false;
			Vector3 c = transform.TransformPoint(offset);
			return (new Vector2(c.x, c.y) - p).magnitude <= WorldRadius;
		}
	}

	/// <summary>Hit-tested by the bounds of its points.</summary>
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		public Vector2 offset;
		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(points.Length > 0 ? points[0] + offset : offset), Vector3.zero);
				foreach (Vector2 p in points) b.Encapsulate(transform.TransformPoint(p + offset));
				return b;
			}
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point, normal;
	}

	/// <summary>What the host hands with OnCollisionEnter2D: the other collider and the contacts.</summary>
	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public ContactPoint2D[] contacts = new ContactPoint2D[0];
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}
	public class AnchoredJoint2D : Joint2D { }
	public class DistanceJoint2D : AnchoredJoint2D { }
	public class WheelJoint2D : AnchoredJoint2D { public bool useMotor; }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point, normal, centroid;
		public float distance, fraction;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// <summary>Hit-tests active colliders: a ray with no direction tests its origin point.</summary>
	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		public static bool queriesHitTriggers = true;

		static IEnumerable<Collider2D> Colliders(int mask)
		{
			return Host.objects.Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0).SelectMany(g => g.components).OfType<Collider2D>()
				.Where(c => c.enabled && !c.destroyed && (queriesHitTriggers || !c.isTrigger));
		}
		public static Collider2D OverlapPoint(Vector2 p) { return OverlapPoint(p, DefaultRaycastLayers); }
		public static Collider2D OverlapPoint(Vector2 p, int mask) { return OverlapPointAll(p, mask).FirstOrDefault(); }
		public static Collider2D[] OverlapPointAll(Vector2 p) { return OverlapPointAll(p, DefaultRaycastLayers); }
		public static Collider2D[] OverlapPointAll(Vector2 p, int mask) { return Colliders(mask).Where(c => c.OverlapPoint(p)).OrderByDescending(c => -c.transform.position.z).ToArray(); }

		public static RaycastHit2D Raycast(Vector2 o, Vector2 d) { return Raycast(o, d, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit2D Raycast(Vector2 o, Vector2 d, float dist, int mask) { return RaycastAll(o, d, dist, mask).FirstOrDefault(); }
		public static RaycastHit2D[] RaycastAll(Vector2 o, Vector2 d, float dist, int mask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders(mask))
			{
				if (d == Vector2.zero)
				{
					if (c.OverlapPoint(o)) hits.Add(new RaycastHit2D { collider = c, point = o });
					continue;
				}
				if (c.OverlapPoint(o)) { hits.Add(new RaycastHit2D { collider = c, point = o, normal = -d.normalized }); continue; }
				// Rays are tested against the axis-aligned bounds of every collider type, so
				// circles and rotated boxes are hit at their bounding box, unlike Unity, which
				// casts against the actual shape.
				float t = Entry(c.bounds, o, d.normalized);
				if (t >= 0 && t <= dist) hits.Add(new RaycastHit2D { collider = c, distance = t, point = o + d.normalized * t, centroid = o + d.normalized * t, normal = -d.normalized, fraction = float.IsInfinity(dist) ? 0 : t / dist });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		/// <summary>Distance along the ray to the box, or -1.</summary>
		static float Entry(Bounds b, Vector2 o, Vector2 d)
		{
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 2; i++)
			{
				float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = i == 0 ? b.min.x : b.min.y, hi = i == 0 ? b.max.x : b.max.y;
				if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return -1; continue; }
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return -1;
			}
			return tmin;
		}
	}
}
