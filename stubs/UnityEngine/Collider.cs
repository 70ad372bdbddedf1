// Stand-in for UnityEngine.Collider (Unity 4 API): an axis-aligned box of world bounds that the physics stand-in tests.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds
		{
			get { return WorldBounds(); }
		}

		internal bool Live
		{
			get { return enabled && !destroyed && owner != null && owner.activeInHierarchy; }
		}

		internal virtual Bounds WorldBounds()
		{
			return BoxBounds(Vector3.zero, Vector3.one);
		}

		internal Bounds BoxBounds(Vector3 center, Vector3 size)
		{
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			Vector3 h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			Vector3 r = transform.right;
			Vector3 u = transform.up;
			Vector3 f = transform.forward;
			Vector3 extents = new Vector3(
				Math.Abs(r.x) * h.x + Math.Abs(u.x) * h.y + Math.Abs(f.x) * h.z,
				Math.Abs(r.y) * h.x + Math.Abs(u.y) * h.y + Math.Abs(f.y) * h.z,
				Math.Abs(r.z) * h.x + Math.Abs(u.z) * h.y + Math.Abs(f.z) * h.z);
			return new Bounds(transform.TransformPoint(center), extents * 2f);
		}
	}
}
