// Stand-in for UnityEngine.GUI (Unity 4 IMGUI): records what OnGUI draws this frame (Drawn, one line each); a Button is true when the frame's click falls in it.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static readonly List<string> Drawn = new List<string>();
		public static GUISkin skin = new GUISkin();
		static Vector2 offset = Vector2.zero;

		static GUI()
		{
			Engine.BeforeGUI += Reset;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Note("window", clientRect, text);
			Vector2 outer = offset;
			offset = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
			try
			{
				func(id);
			}
			finally
			{
				offset = outer;
			}
			return clientRect;
		}

		public static void Box(Rect position, string text)
		{
			Note("box", position, text);
		}

		public static void Label(Rect position, string text)
		{
			Note("label", position, text);
		}

		/// <summary>
		/// Records the button and returns true when the left mouse button is released over it this
		/// frame, read from Input; the Unity button draws itself and reacts to GUI events.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			Rect r = Note("button", position, text);
			if (!Input.GetMouseButtonUp(0))
			{
				return false;
			}
			Vector3 m = Input.mousePosition;
			return r.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		static Rect Note(string kind, Rect position, string text)
		{
			Rect r = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			Drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" ({2:0.#}, {3:0.#}, {4:0.#}, {5:0.#})", kind, text, r.x, r.y, r.width, r.height));
			return r;
		}

		internal static void Reset()
		{
			Drawn.Clear();
			offset = Vector2.zero;
		}
	}
}
