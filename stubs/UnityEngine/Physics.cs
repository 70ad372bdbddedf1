// Stand-in for UnityEngine.Physics (Unity 4 API): ray and line tests against collider bounds, and the trigger messages of each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Cast(origin, direction, distance, layerMask, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, distance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit hit;
			return Cast(start, end - start, (end - start).magnitude, layerMask, out hit);
		}

		// The nearest enabled, non-trigger collider on the mask's layers that the ray enters; a collider holding the origin is not counted.
		static bool Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			if (direction.sqrMagnitude == 0f)
			{
				return false;
			}
			Ray ray = new Ray(origin, direction);
			bool found = false;
			foreach (Collider c in Colliders())
			{
				// Trigger colliders are always skipped here, while Unity's raycasts hit triggers
				// too by default.
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				Bounds b = c.bounds;
				float d;
				if (!b.IntersectRay(ray, out d) || d <= 0f || d > distance || (found && d >= hitInfo.distance))
				{
					continue;
				}
				found = true;
				hitInfo.collider = c;
				hitInfo.distance = d;
				hitInfo.point = ray.origin + ray.direction * d;
				hitInfo.normal = FaceNormal(b, hitInfo.point);
			}
			return found;
		}

		static Vector3 FaceNormal(Bounds b, Vector3 p)
		{
			Vector3 q = p - b.center;
			float x = b.extents.x > 0f ? Math.Abs(q.x) / b.extents.x : 0f;
			float y = b.extents.y > 0f ? Math.Abs(q.y) / b.extents.y : 0f;
			float z = b.extents.z > 0f ? Math.Abs(q.z) / b.extents.z : 0f;
			if (y >= x && y >= z)
			{
				return new Vector3(0f, Math.Sign(q.y), 0f);
			}
			return x >= z ? new Vector3(Math.Sign(q.x), 0f, 0f) : new Vector3(0f, 0f, Math.Sign(q.z));
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.Live)
					{
						list.Add(col);
					}
				}
			}
			return list;
		}

		// Each fixed step: OnTriggerEnter/Stay/Exit to both objects where a trigger and another collider start, keep or stop overlapping.
		public static void Simulate()
		{
			List<Collider> all = Colliders();
			List<Tuple<Collider, Collider>> now = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i];
					Collider b = all[j];
					// Unity sends trigger messages only when one of the two objects has a
					// Rigidbody; this stub pairs a trigger with any other collider on a different
					// object, with or without one.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds))
					{
						now.Add(Tuple.Create(a, b));
					}
				}
			}
			HashSet<Tuple<Collider, Collider>> before = touching;
			touching = new HashSet<Tuple<Collider, Collider>>(now);
			foreach (Tuple<Collider, Collider> pair in before)
			{
				if (!touching.Contains(pair) && pair.Item1.Live && pair.Item2.Live)
				{
					Send(pair, "OnTriggerExit");
				}
			}
			foreach (Tuple<Collider, Collider> pair in now)
			{
				Send(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			}
		}

		static void Send(Tuple<Collider, Collider> pair, string message)
		{
			if (pair.Item1.Live && pair.Item2.Live)
			{
				pair.Item1.gameObject.Deliver(message, pair.Item2);
			}
			if (pair.Item1.Live && pair.Item2.Live)
			{
				pair.Item2.gameObject.Deliver(message, pair.Item1);
			}
		}

		internal static void Reset()
		{
			touching.Clear();
		}
	}
}
