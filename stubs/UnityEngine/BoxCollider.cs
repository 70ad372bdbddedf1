// Stand-in for UnityEngine.BoxCollider (Unity 4 API): a box of the given size around its center.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds()
		{
			return BoxBounds(center, size);
		}
	}
}
