// Stand-in for Unity's Physics queries and trigger messages, from the colliders' world shapes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		static Collider[] All() { return Object.FindObjectsOfType<Collider>().Where(c => c.active).ToArray(); }

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return All().Where(c => c.Distance(position) <= radius).ToArray();
		}

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in All())
				if (c.Raycast(ray, out RaycastHit hit, float.PositiveInfinity)) hits.Add(hit);
			return hits.ToArray();
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider s) return b.Distance(s.bounds.center) <= s.bounds.extents.x;
			if (b is SphereCollider) return Overlap(b, a);
			return a.bounds.Intersects(b.bounds);
		}

		/// <summary>One physics step: OnTriggerEnter/Stay/Exit for pairs where one collider is a trigger.</summary>
		internal static void Step()
		{
			Collider[] colliders = All();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					// Trigger pairs are found without any Rigidbody check, whereas Unity sends
					// OnTriggerEnter, Stay and Exit only when at least one of the two objects has
					// a Rigidbody.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
				}
			foreach (var pair in now) Send(pair, overlaps.Contains(pair) || overlaps.Contains((pair.Item2, pair.Item1)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in overlaps.ToList())
				if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1)) && pair.Item1 && pair.Item2) Send(pair, "OnTriggerExit");
			overlaps.Clear();
			overlaps.UnionWith(now);
		}

		static void Send((Collider, Collider) pair, string message)
		{
			foreach (Component c in pair.Item1.gameObject.components.ToArray()) if (pair.Item2) Messages.Send(c, message, pair.Item2, false);
			foreach (Component c in pair.Item2.gameObject.components.ToArray()) if (pair.Item1) Messages.Send(c, message, pair.Item1, false);
		}
	}
}
