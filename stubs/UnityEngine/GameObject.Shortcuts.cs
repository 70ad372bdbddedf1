// Stand-in for the Unity 4 shortcut properties of UnityEngine.GameObject: the first component of each kind.
namespace UnityEngine
{
	public partial class GameObject
	{
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}
	}
}
