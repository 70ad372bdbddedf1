// Stand-in for UnityEngine.MeshRenderer (Unity 4 API): a renderer of a mesh.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
