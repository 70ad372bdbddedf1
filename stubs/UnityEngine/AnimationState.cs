// Stand-in for UnityEngine.AnimationState (Unity 4 legacy animation): the playback settings of one clip.
namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1f;

		internal AnimationState()
		{
		}
	}
}
