// Stand-in for Unity's colliders: world shapes for overlap, raycast and trigger tests (no dynamics).
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public abstract Bounds bounds { get; }

		/// <summary>Distance from a world point to the shape, 0 inside.</summary>
		internal abstract float Distance(Vector3 p);

		internal bool active { get { return enabled && gameObject.inScene && gameObject.activeInHierarchy; } }

		/// <summary>
		/// Unity intersects the shape exactly. This stub ternary-searches the ray, capped at 10000
		/// units, for its point nearest the shape, then bisects back to the first point within 1e-3
		/// of it, so hit distances are approximate.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float far = Math.Min(maxDistance, 10000f);
			float lo = 0, hi = far;
			for (int i = 0; i < 100; i++) {
				float a = lo + (hi - lo) / 3, b = hi - (hi - lo) / 3;
				if (Distance(ray.GetPoint(a)) <= Distance(ray.GetPoint(b))) hi = b;
				else lo = a;
			}
			float closest = (lo + hi) / 2;
			if (Distance(ray.GetPoint(closest)) > 1e-3f) return false;
			lo = 0;
			hi = closest;
			for (int i = 0; i < 60; i++) {
				float mid = (lo + hi) / 2;
				if (Distance(ray.GetPoint(mid)) <= 1e-3f) hi = mid;
				else lo = mid;
			}
			hitInfo = new RaycastHit { collider = this, distance = hi, point = ray.GetPoint(hi) };
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

		public override Bounds bounds { get { return new Bounds(worldCenter, Vector3.one * worldRadius * 2); } }

		internal override float Distance(Vector3 p) { return Math.Max(0, Vector3.Distance(p, worldCenter) - worldRadius); }
	}

	/// <summary>A vertical capsule: radius around the segment of the given height along the object's up axis.</summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		void Segment(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale;
			r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			float half = Math.Max(0, height * Math.Abs(s.y) / 2 - r);
			Vector3 c = transform.TransformPoint(center), up = transform.rotation * Vector3.up;
			a = c - up * half;
			b = c + up * half;
		}

		public override Bounds bounds
		{
			get {
				Segment(out Vector3 a, out Vector3 b, out float r);
				Vector3 lo = Vector3.Min(a, b) - Vector3.one * r, hi = Vector3.Max(a, b) + Vector3.one * r;
				return new Bounds((lo + hi) / 2, hi - lo);
			}
		}

		internal override float Distance(Vector3 p)
		{
			Segment(out Vector3 a, out Vector3 b, out float r);
			Vector3 ab = b - a;
			float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude) : 0;
			return Math.Max(0, Vector3.Distance(p, a + ab * t) - r);
		}
	}

	/// <summary>A box taken as its world-aligned bounds.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds
		{
			get {
				Vector3 e = Vector3.Scale(size, transform.lossyScale) / 2;
				Quaternion q = transform.rotation;
				Vector3 lo = Vector3.one * float.MaxValue, hi = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++) {
					Vector3 corner = q * new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
					lo = Vector3.Min(lo, corner);
					hi = Vector3.Max(hi, corner);
				}
				return new Bounds(transform.TransformPoint(center) + (lo + hi) / 2, hi - lo);
			}
		}

		internal override float Distance(Vector3 p)
		{
			Bounds b = bounds;
			Vector3 d = Vector3.Max(Vector3.Max(b.min - p, p - b.max), Vector3.zero);
			return d.magnitude;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		/// <summary>
		/// MovePosition sets the position at once in this stub; Unity applies it at the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; set; }
		public Vector3 point { get; set; }
	}
}
