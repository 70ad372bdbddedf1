// Stand-in for UnityEngine.Touch (Unity 4 API): one finger on the screen.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}
}
