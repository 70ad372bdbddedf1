// Stand-in for the Unity player: boots a scene, runs frames and carries out the commands (frames, click, drag, key, hold, load, dfclick, scroll, screen, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PlayerHost
{
	/// <summary>
	/// Runs one play session. Boot prepares engine state and loads a scene, and Run feeds
	/// newline-separated commands to Execute. Both return the text written to Console during the
	/// call. Finished latches once a quit completes.
	/// </summary>
	public static class Player
	{
		/// <summary>
		/// Quit sets this to true and Boot resets it to false. Once it is true, Run and the reading
		/// loop stop taking command lines.
		/// </summary>
		public static bool Finished { get; private set; }

		/// <summary>
		/// Resets the engine first, then points Application and Resources at Scenes.Build and
		/// Prefabs.Build so later level and prefab loads reach the registered builders. A null
		/// scene falls back to Scenes.StartScene. An unregistered name only prints a message, and
		/// no scene is loaded.
		/// </summary>
		public static string Boot(string scene, bool online)
		{
			return Capture(() =>
			{
				Engine.Reset();
				Finished = false;
				Application.Online = online;
				// The list is cleared before it is refilled, so booting twice does not append the
				// scene names twice.
				Application.LevelNames.Clear();
				Application.LevelNames.AddRange(Scenes.Names);
				Application.SceneLoader = Scenes.Build;
				Resources.PrefabLoader = Prefabs.Build;
				string name = scene ?? Scenes.StartScene;
				if (Scenes.Has(name))
				{
					Engine.LoadScene(name);
				}
				else
				{
					Console.WriteLine("Scene '" + name + "' is not registered yet.");
				}
			});
		}

		public static string Run(string commands)
		{
			return Capture(() =>
			{
				// Lines are split on '\n' only; the Trim below drops a trailing '\r' and any
				// padding. After a quit, the remaining lines are skipped.
				foreach (string line in commands.Split('\n'))
				{
					if (Finished)
					{
						break;
					}
					Execute(line.Trim());
				}
			});
		}

		/// <summary>
		/// Redirects Console.Out into a buffer while the action runs. The finally block restores
		/// the previous writer even if the action throws; in that case the exception propagates and
		/// the captured text is not returned.
		/// </summary>
		public static string Capture(Action action)
		{
			TextWriter original = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(original);
			}
			return output.ToString();
		}

		/// <summary>
		/// Ignores empty lines. Otherwise it splits on spaces and tabs and lets the first word
		/// choose the command. Missing or non-numeric arguments fall back to defaults through Int.
		/// </summary>
		static void Execute(string line)
		{
			if (line.Length == 0)
			{
				return;
			}
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// The line is trimmed and non-empty, so words has at least one entry.
			switch (words[0])
			{
				case "frames":
					Frames(Int(words, 1, 1));
					break;
				case "click":
					Click(Int(words, 1, 0), Int(words, 2, 0));
					break;
				case "drag":
					// Format is x1 y1 x2 y2, with an optional step count that defaults to 10.
					Drag(Int(words, 1, 0), Int(words, 2, 0), Int(words, 3, 0), Int(words, 4, 0), Int(words, 5, 10));
					break;
				case "key":
					// The whole line goes to KeyArg, which keeps everything after the first space,
					// so key names containing spaces still work.
					Hold(KeyArg(line), 1);
					break;
				case "hold":
					// The last word is the frame count and the words before it hold the key name.
					// For example, "hold left shift 30" holds the key named "left shift" for 30
					// frames. With just "hold space", the joined text is only "hold", so no key
					// name is passed, and the count falls back to 1.
					Hold(KeyArg(string.Join(" ", words, 0, words.Length - 1)), Int(words, words.Length - 1, 1));
					break;
				case "load":
					// Substring(4) removes "load"; the rest, trimmed, is the level name and may
					// contain spaces. One frame is stepped afterwards.
					Application.LoadLevel(line.Substring(4).Trim());
					Frames(1);
					break;
				case "screen":
					PrintScreen();
					break;
				case "dfclick":
					// Substring(7) removes "dfclick"; the rest is the object name passed to
					// GameObject.Find.
					DfClick(line.Substring(7).Trim());
					break;
				case "scroll":
					// The value is parsed with the invariant culture, so a malformed number throws
					// FormatException out of Run. The axis value is left set after the frame.
					Input.SetAxis("Mouse ScrollWheel", words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0f);
					Frames(1);
					break;
				case "quit":
					Quit();
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
			// This catches a quit that game code requested while the command's frames ran.
			if (Application.QuitRequested && !Finished)
			{
				Quit();
			}
		}

		/// <summary>
		/// Returns fallback when index is past the end or the word is not an integer. For example,
		/// "click 100" gives x 100 and y 0.
		/// </summary>
		static int Int(string[] words, int index, int fallback)
		{
			int v;
			if (index < words.Length && int.TryParse(words[index], NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
			{
				return v;
			}
			return fallback;
		}

		/// <summary>
		/// Takes the text after the first space as the key name and prints a message when the
		/// lookup yields KeyCode.None. Hold then ignores that key.
		/// </summary>
		static KeyCode KeyArg(string line)
		{
			int space = line.IndexOf(' ');
			string name = space < 0 ? "" : line.Substring(space + 1).Trim();
			KeyCode key = Input.KeyFromName(name);
			if (key == KeyCode.None)
			{
				Console.WriteLine("unknown key: " + name);
			}
			return key;
		}

		/// <summary>
		/// Stops early once a quit is requested, and steps no frames if one is already pending. A
		/// count of zero or less steps nothing.
		/// </summary>
		public static void Frames(int count)
		{
			for (int i = 0; i < count && !Application.QuitRequested; i++)
			{
				Engine.Step();
			}
		}

		/// <summary>
		/// Command coordinates count y from the top, while Input.mousePosition counts y from the
		/// bottom. On a screen 640 high, y 40 becomes 600.
		/// </summary>
		static void MouseAt(int x, int y)
		{
			Input.mousePosition = new Vector3(x, Screen.height - y, 0f);
		}

		/// <summary>
		/// The button is held for one frame and released for the next, so the game sees the press
		/// and the release in separate frames.
		/// </summary>
		static void Click(int x, int y)
		{
			MouseAt(x, y);
			Input.SetKey(KeyCode.Mouse0, true);
			Frames(1);
			Input.SetKey(KeyCode.Mouse0, false);
			Frames(1);
		}

		/// <summary>
		/// The step count is raised to at least 1. Intermediate points use integer division: from x
		/// 0 to 100 in 3 steps gives 33, 66 and 100. A drag takes steps + 2 frames in all.
		/// </summary>
		static void Drag(int x1, int y1, int x2, int y2, int steps)
		{
			if (steps < 1)
			{
				steps = 1;
			}
			MouseAt(x1, y1);
			Input.SetKey(KeyCode.Mouse0, true);
			Frames(1);
			for (int i = 1; i <= steps; i++)
			{
				MouseAt(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
				Frames(1);
			}
			Input.SetKey(KeyCode.Mouse0, false);
			Frames(1);
		}

		/// <summary>
		/// KeyCode.None does nothing. Otherwise the key is held for at least one frame, then
		/// released for one more frame.
		/// </summary>
		static void Hold(KeyCode key, int frames)
		{
			if (key == KeyCode.None)
			{
				return;
			}
			Input.SetKey(key, true);
			Frames(Math.Max(1, frames));
			Input.SetKey(key, false);
			Frames(1);
		}

		static void Quit()
		{
			Engine.Quit();
			Console.WriteLine("quit");
			Finished = true;
		}

		/// <summary>
		/// Sections are printed in a fixed order: scene name, sprites, dfGUI controls, OnGUI lines,
		/// renderers, then replacement shaders.
		/// </summary>
		static void PrintScreen()
		{
			Console.WriteLine("scene: " + Application.loadedLevelName);
			PrintSprites();
			PrintDfControls();
			PrintOnGUI();
			PrintRenderers();
			PrintReplacementShaders();
		}

		/// <summary>
		/// Stops at the first active, enabled SpriteCamera. Describe is called on the type, not on
		/// the instance found, so it is printed at most once.
		/// </summary>
		static void PrintSprites()
		{
			foreach (GameObject go in Engine.Objects)
			{
				SpriteCamera cam = go.GetComponent<SpriteCamera>();
				if (cam != null && cam.enabled && go.activeInHierarchy)
				{
					SpriteCamera.Describe(Console.Out);
					return;
				}
			}
		}

		/// <summary>
		/// Refuses to click when the object is missing or has no dfControl. It also refuses when
		/// any dfControl on the object or its ancestors is not visible.
		/// </summary>
		static void DfClick(string name)
		{
			GameObject go = GameObject.Find(name);
			dfControl control = go == null ? null : go.GetComponent<dfControl>();
			if (control == null)
			{
				Console.WriteLine("dfclick: no dfGUI control named " + name);
				return;
			}
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				dfControl p = t.GetComponent<dfControl>();
				if (p != null && !p.IsVisible)
				{
					Console.WriteLine("dfclick: the dfGUI control named " + name + " is hidden");
					return;
				}
			}
			control.DoClick();
			Frames(1);
		}

		/// <summary>
		/// Skips controls that are inactive or hidden, and those whose combined opacity is zero or
		/// less. The combined value multiplies Opacity up the parent chain: 0.5 under 0.5 prints
		/// "alpha 0.25".
		/// </summary>
		static void PrintDfControls()
		{
			foreach (GameObject go in Engine.Objects)
			{
				dfControl c = go.GetComponent<dfControl>();
				if (c == null || !go.activeInHierarchy)
				{
					continue;
				}
				bool shown = true;
				float alpha = 1f;
				for (Transform t = go.transform; t != null && shown; t = t.parent)
				{
					dfControl p = t.GetComponent<dfControl>();
					if (p != null)
					{
						shown = p.IsVisible;
						alpha *= p.Opacity;
					}
				}
				if (!shown || alpha <= 0f)
				{
					continue;
				}
				string content = c is dfLabel ? " \"" + ((dfLabel)c).Text + "\"" : c is dfTextbox ? " \"" + ((dfTextbox)c).Text + "\"" : c is dfSprite ? " sprite " + ((dfSprite)c).SpriteName : c is dfButton ? " sprite " + ((dfButton)c).BackgroundSprite : "";
				Color32 back = c is dfButton ? ((dfButton)c).NormalBackgroundColor : new Color32(255, 255, 255, 255);
				// Only opaque white is omitted. Controls other than buttons use white here, so
				// they never print a background.
				string colour = back.r == 255 && back.g == 255 && back.b == 255 && back.a == 255 ? "" : " background " + back.r + "," + back.g + "," + back.b + "," + back.a;
				Console.WriteLine("dfGUI: " + c.GetType().Name + " " + go.name + content + " alpha " + alpha.ToString("0.##", CultureInfo.InvariantCulture) + colour);
			}
		}

		static void PrintOnGUI()
		{
			foreach (string drawn in GUI.Drawn)
			{
				Console.WriteLine("gui: " + drawn);
			}
		}

		/// <summary>
		/// Runs only when the loaded level's name starts with "Level".
		/// </summary>
		static void PrintRenderers()
		{
			if (!Application.loadedLevelName.StartsWith("Level"))
			{
				return;
			}
			if (Camera.main != null)
			{
				Console.WriteLine("camera: " + Camera.main.name + " " + Camera.main.transform.position);
			}
			List<string> lines = new List<string>();
			foreach (GameObject go in Engine.Objects)
			{
				if (go.activeInHierarchy && Array.Exists(go.GetComponents<Renderer>(), r => r.enabled))
				{
					lines.Add("renderer: " + go.name + " " + go.transform.position);
				}
			}
			// An ordinal sort keeps the output in the same order whatever order Engine.Objects
			// yields.
			lines.Sort(StringComparer.Ordinal);
			foreach (string line in lines)
			{
				Console.WriteLine(line);
			}
		}

		static void PrintReplacementShaders()
		{
			foreach (GameObject go in Engine.Objects)
			{
				Camera cam = go.GetComponent<Camera>();
				if (go.activeInHierarchy && cam != null && cam.enabled && cam.ReplacementShader != null)
				{
					Console.WriteLine("camera: " + go.name + " replacement shader " + cam.ReplacementShader.name);
				}
			}
		}
	}
}
