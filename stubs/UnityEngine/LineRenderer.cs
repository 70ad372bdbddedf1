// Stand-in for UnityEngine.LineRenderer (Unity 4 API): the widths and points of a drawn line.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Points are only kept in a list; unlike Unity, nothing is rendered.
	/// </summary>
	public class LineRenderer : Renderer
	{
		internal float startWidth = 1f;
		internal float endWidth = 1f;
		internal List<Vector3> positions = new List<Vector3>();

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetVertexCount(int count)
		{
			while (positions.Count > count)
			{
				positions.RemoveAt(positions.Count - 1);
			}
			while (positions.Count < count)
			{
				positions.Add(Vector3.zero);
			}
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}
	}
}
