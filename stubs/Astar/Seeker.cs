// Stand-in for Seeker (A* Pathfinding plug-in): finds a path over the open grid and sends it to its GameObject a frame later, as "PathComplete"(Vector3[]) or "PathError".
using System;
using System.Collections;
using System.Collections.Generic;
using AstarClasses;
using UnityEngine;

/// <summary>
/// Paths here are straight runs of rounded cells, one per step of the longest axis, ignoring
/// obstacles, unlike the real Seeker, which searches the graph around unwalkable nodes.
/// </summary>
public class Seeker : MonoBehaviour
{
	public bool removeFirst;

	public void StartPath(Vector3 start, Vector3 end)
	{
		StopAllCoroutines();
		StartCoroutine(FindPath(start, end));
	}

	private IEnumerator FindPath(Vector3 start, Vector3 end)
	{
		yield return null;
		if (!IsFinite(start) || !IsFinite(end))
		{
			gameObject.SendMessage("PathError", SendMessageOptions.DontRequireReceiver);
			yield break;
		}
		Int3 a = AstarPath.ToLocal(start), b = AstarPath.ToLocal(end);
		int steps = Math.Max(Math.Abs(b.x - a.x), Math.Max(Math.Abs(b.y - a.y), Math.Abs(b.z - a.z)));
		var path = new List<Vector3>();
		for (int i = removeFirst && steps > 0 ? 1 : 0; i <= steps; i++)
		{
			float t = steps == 0 ? 0f : (float)i / steps;
			var cell = new Int3(a.x + (int)Math.Round((b.x - a.x) * t), a.y + (int)Math.Round((b.y - a.y) * t), a.z + (int)Math.Round((b.z - a.z) * t));
			path.Add(AstarPath.GetNearest(AstarPath.GetNode(cell), true).vectorPos);
		}
		gameObject.SendMessage("PathComplete", path.ToArray(), SendMessageOptions.DontRequireReceiver);
	}

	private static bool IsFinite(Vector3 v)
	{
		return float.IsFinite(v.x) && float.IsFinite(v.y) && float.IsFinite(v.z);
	}
}
