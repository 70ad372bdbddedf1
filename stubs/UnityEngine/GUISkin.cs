// Stand-in for UnityEngine.GUISkin (Unity 4 IMGUI): the look of the GUI controls; only its font is kept.
namespace UnityEngine
{
	public class GUISkin : Object
	{
		public Font font;
	}
}
