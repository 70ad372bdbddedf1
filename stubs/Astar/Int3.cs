// Stand-in for AstarClasses.Int3 (A* Pathfinding plug-in): a grid cell address.
namespace AstarClasses
{
	public struct Int3
	{
		public int x, y, z;

		public Int3(int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
}
