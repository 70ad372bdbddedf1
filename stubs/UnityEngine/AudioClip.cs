// Stand-in for UnityEngine.AudioClip (Unity 4 API): a sound asset, known by name; it holds no samples.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip()
		{
		}
	}
}
