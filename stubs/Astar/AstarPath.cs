// Stand-in for AstarPath (A* Pathfinding plug-in): an open grid of nodes one unit apart, every node walkable.
using System;
using AstarClasses;
using UnityEngine;

public static class AstarPath
{
	public static Node LastValidNode;

	public static Int3 ToLocal(Vector3 position)
	{
		return new Int3((int)Math.Round(position.x), (int)Math.Round(position.y), (int)Math.Round(position.z));
	}

	public static Node GetNode(Int3 pos)
	{
		return new Node { vectorPos = new Vector3(pos.x, pos.y, pos.z) };
	}

	public static Node GetNearest(Node node, bool walkable)
	{
		return node;
	}
}
