// Stand-in for AstarClasses.Node (A* Pathfinding plug-in): one grid node and its world position.
using UnityEngine;

namespace AstarClasses
{
	public class Node
	{
		public Vector3 vectorPos;
	}
}
