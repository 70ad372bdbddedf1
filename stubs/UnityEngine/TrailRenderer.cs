// Stand-in for UnityEngine.TrailRenderer (Unity 4 API): the widths and lifetime of a trail.
namespace UnityEngine
{
	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f;
		public float endWidth = 1f;
		public float time = 5f;
	}
}
