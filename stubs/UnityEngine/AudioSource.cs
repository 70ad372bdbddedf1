// Stand-in for UnityEngine.AudioSource (Unity 4 API): which clip plays, how loud, looped; every sound started is noted in Played (the last 50).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public static readonly List<string> Played = new List<string>();

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = clip != null;
			Note(clip);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Note(clip);
		}

		static void Note(AudioClip clip)
		{
			if (clip == null)
			{
				return;
			}
			Played.Add(clip.name);
			if (Played.Count > 50)
			{
				Played.RemoveAt(0);
			}
		}

		internal static void Reset()
		{
			Played.Clear();
			AudioListener.volume = 1f;
		}
	}
}
