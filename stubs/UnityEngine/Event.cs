// Stand-in for UnityEngine.Event (Unity 4 IMGUI): the GUI event being handled, with the modifier keys held this frame.
namespace UnityEngine
{
	public class Event
	{
		public static Event current
		{
			get { return new Event(); }
		}

		public bool control
		{
			get { return Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl); }
		}

		public bool shift
		{
			get { return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift); }
		}
	}
}
