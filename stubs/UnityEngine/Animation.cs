// Stand-in for UnityEngine.Animation (Unity 4 legacy animation): which clip plays; a clip named in Play or CrossFade plays until another one does.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		/// <summary>
		/// Any unknown name gets a new state here; Unity gives null for it.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
				{
					s = new AnimationState();
					states[name] = s;
				}
				return s;
			}
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		public bool Play()
		{
			foreach (string name in states.Keys)
			{
				return Play(name);
			}
			return Play("default");
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(string animation, PlayMode mode)
		{
			if (!states.ContainsKey(animation))
			{
				states[animation] = new AnimationState();
			}
			playing = animation;
			return true;
		}

		/// <summary>
		/// Switches clips at once; Unity blends over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}
}
