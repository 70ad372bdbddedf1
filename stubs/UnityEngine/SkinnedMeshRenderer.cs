// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity 4 API): a renderer of a skinned mesh.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
