// Stand-in for UnityEngine.CharacterController (Unity 4 API): an upright capsule collider that Move shifts without collision response.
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
