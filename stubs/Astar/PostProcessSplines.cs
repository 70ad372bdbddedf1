// Stand-in for AstarProcess.PostProcessSplines (A* Pathfinding plug-in): Catmull-Rom smoothing of a path.
using UnityEngine;

namespace AstarProcess
{
	public static class PostProcessSplines
	{
		public static Vector3[] CatmullRom(Vector3[] points, int subdivisions)
		{
			if (points.Length < 2 || subdivisions < 1)
			{
				return (Vector3[])points.Clone();
			}
			int last = points.Length - 1;
			var result = new Vector3[last * subdivisions + 1];
			for (int i = 0; i < last; i++)
			{
				Vector3 p0 = points[i > 0 ? i - 1 : 0], p1 = points[i], p2 = points[i + 1], p3 = points[i + 2 <= last ? i + 2 : last];
				for (int j = 0; j < subdivisions; j++)
				{
					float t = (float)j / subdivisions, t2 = t * t, t3 = t2 * t;
					result[i * subdivisions + j] = 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
				}
			}
			result[result.Length - 1] = points[last];
			return result;
		}
	}
}
