// Stand-in for UnityEngine.Input (Unity 4 API): keys, mouse, axes and touches as the player sets them for each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] currentTouches = new Touch[0];
		static Vector3 mouse = Vector3.zero;

		static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
		{
			{ "space", KeyCode.Space }, { "escape", KeyCode.Escape }, { "return", KeyCode.Return }, { "enter", KeyCode.Return },
			{ "tab", KeyCode.Tab }, { "backspace", KeyCode.Backspace }, { "delete", KeyCode.Delete },
			{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
			{ "left shift", KeyCode.LeftShift }, { "right shift", KeyCode.RightShift },
			{ "left ctrl", KeyCode.LeftControl }, { "right ctrl", KeyCode.RightControl }, { "menu", KeyCode.Menu },
			{ "mouse 0", KeyCode.Mouse0 }, { "mouse 1", KeyCode.Mouse1 }, { "mouse 2", KeyCode.Mouse2 }
		};

		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;

		public static Vector3 mousePosition
		{
			get { return mouse; }
			set { mouse = value; }
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return held.Contains(key) && !heldLastFrame.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !held.Contains(key) && heldLastFrame.Contains(key);
		}

		/// <summary>
		/// An unknown key name becomes KeyCode.None and reads false here, unlike Unity, which
		/// throws an ArgumentException.
		/// </summary>
		public static bool GetKeyDown(string name)
		{
			return GetKeyDown(KeyFromName(name));
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		/// <summary>
		/// An axis not set since the last EndFrame reads 0 here, unlike Unity, which throws for an
		/// axis name missing from the input settings.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static int touchCount
		{
			get { return currentTouches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return currentTouches[index];
		}

		public static KeyCode KeyFromName(string name)
		{
			KeyCode code;
			if (names.TryGetValue(name, out code))
			{
				return code;
			}
			if (name.Length == 1 && char.IsDigit(name[0]))
			{
				return KeyCode.Alpha0 + (name[0] - '0');
			}
			if (Enum.TryParse(name.Replace(" ", ""), true, out code))
			{
				return code;
			}
			return KeyCode.None;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
			{
				held.Add(key);
			}
			else
			{
				held.Remove(key);
			}
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		internal static void EndFrame()
		{
			heldLastFrame = new HashSet<KeyCode>(held);
			axes.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			heldLastFrame.Clear();
			axes.Clear();
			currentTouches = new Touch[0];
			mouse = Vector3.zero;
			deviceOrientation = DeviceOrientation.LandscapeLeft;
		}
	}

	public enum DeviceOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		FaceUp = 5,
		FaceDown = 6
	}
}
