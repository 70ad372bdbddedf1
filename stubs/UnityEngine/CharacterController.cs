// Stand-in for UnityEngine.CharacterController (Unity 4 API): an upright capsule collider that Move shifts; a downward move stops on the first solid collider below, with no other collision response.
using System;

namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		public void Move(Vector3 motion)
		{
			if (motion.y < 0f)
			{
				Bounds b = WorldBounds();
				RaycastHit hit;
				if (Physics.Raycast(b.center, Vector3.down, out hit, b.extents.y - motion.y, ~0))
				{
					motion.y = Math.Max(motion.y, Math.Min(0f, hit.point.y - b.min.y));
				}
			}
			transform.position += motion;
		}

		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			float h = Math.Max(height * Math.Abs(s.y), r * 2f);
			return new Bounds(transform.TransformPoint(center), new Vector3(r * 2f, h, r * 2f));
		}
	}
}
