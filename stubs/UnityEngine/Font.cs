// Stand-in for UnityEngine.Font (Unity 4 API): a font asset, known by name.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
