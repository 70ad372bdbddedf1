// Stand-in for UnityEngine.AudioSource (Unity 4 API): which clip it holds, how loud, looped; playing makes no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public void Play()
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
		}

		internal static void Reset()
		{
			AudioListener.volume = 1f;
		}
	}
}
