// Stand-in for UnityEngine.Bounds (Unity 4 API): an axis-aligned box, as the game and the physics stand-in use it.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 size
		{
			get { return extents * 2f; }
			set { extents = value * 0.5f; }
		}

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Intersects(Bounds other)
		{
			Vector3 a0 = min;
			Vector3 a1 = max;
			Vector3 b0 = other.min;
			Vector3 b1 = other.max;
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}

		// Distance along the ray to where it enters the box (0 if it starts inside).
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0f;
			float far = float.MaxValue;
			Vector3 lo = min;
			Vector3 hi = max;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? ray.origin.x : (i == 1 ? ray.origin.y : ray.origin.z);
				float d = i == 0 ? ray.direction.x : (i == 1 ? ray.direction.y : ray.direction.z);
				float l = i == 0 ? lo.x : (i == 1 ? lo.y : lo.z);
				float h = i == 0 ? hi.x : (i == 1 ? hi.y : hi.z);
				if (Math.Abs(d) < 1E-12f)
				{
					if (o < l || o > h)
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (l - o) / d;
				float t2 = (h - o) / d;
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
				if (near > far)
				{
					distance = 0f;
					return false;
				}
			}
			distance = near;
			return true;
		}
	}
}
