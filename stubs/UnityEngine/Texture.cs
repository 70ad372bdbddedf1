// Stand-in for UnityEngine.Texture (Unity 4 API): base of the image assets.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
