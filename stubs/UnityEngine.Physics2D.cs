// A plain stand-in for the Unity engine (UnityEngine): 2D colliders and bodies, and Physics2D.CircleCast against the
// active colliders as boxes. Layer 2 is Unity's "Ignore Raycast".
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D r = t.gameObject.GetComponent<Rigidbody2D>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds
		{
			get
			{
				Vector3 l = transform.lossyScale;
				return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * l.x), Math.Abs(size.y * l.y), 0));
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public Vector2 position { get => transform.position; set => transform.position = value; }
		public float rotation { get => transform.eulerAngles.z; set => transform.eulerAngles = new Vector3(0, 0, value); }
		public void MovePosition(Vector2 p) => position = p;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform => collider?.transform;
		public static implicit operator bool(RaycastHit2D h) => h.collider != null;
	}

	public static class Physics2D
	{
		// the nearest collider that a circle meets moving from origin along direction; the point is on its surface
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity)
		{
			Vector2 d = direction.normalized;
			RaycastHit2D best = default;
			best.distance = distance;
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (!c.enabled || c.gameObject.layer == 2) continue;
				Bounds b = c.bounds;
				float t = 0, hi = float.PositiveInfinity;
				if (!slab(origin.x, d.x, b.min.x - radius, b.max.x + radius, ref t, ref hi)
					|| !slab(origin.y, d.y, b.min.y - radius, b.max.y + radius, ref t, ref hi) || t > best.distance) continue;
				Vector2 at = origin + d * t;
				best = new RaycastHit2D { collider = c, distance = t,
					point = new Vector2(Mathf.Clamp(at.x, b.min.x, b.max.x), Mathf.Clamp(at.y, b.min.y, b.max.y)) };
			}
			return best;
		}

		// the slab test along one axis, narrowing the ray's [lo, hi] inside the box; false when it misses
		static bool slab(float o, float d, float min, float max, ref float lo, ref float hi)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			lo = Math.Max(lo, Math.Min(t1, t2));
			hi = Math.Min(hi, Math.Max(t1, t2));
			return lo <= hi;
		}
	}
}
