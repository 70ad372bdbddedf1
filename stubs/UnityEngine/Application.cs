// Stand-in for UnityEngine.Application (Unity 4 API): scene loading through the player's scene table, data path, network state, quit.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static Action<string> SceneLoader;
		public static List<string> LevelNames = new List<string>();
		public static bool Online;
		public static bool QuitRequested;

		internal static string levelName = "";
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static NetworkReachability internetReachability
		{
			get { return Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Path.GetTempPath(), "game-data");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static int loadedLevel
		{
			get { return LevelNames.IndexOf(levelName); }
		}

		public static string loadedLevelName
		{
			get { return levelName; }
		}

		public static void LoadLevel(string name)
		{
			Request(name);
		}

		public static void LoadLevel(int index)
		{
			Request(index >= 0 && index < LevelNames.Count ? LevelNames[index] : "#" + index);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Request(name);
		}

		static AsyncOperation Request(string name)
		{
			AsyncOperation op = new AsyncOperation();
			if (!LevelNames.Contains(name) || SceneLoader == null)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				op.finished = true;
				return op;
			}
			pendingLevel = name;
			pendingOperation = op;
			return op;
		}

		/// <summary>
		/// Unity's Quit ends the player; here it only logs and sets QuitRequested, so frames keep
		/// running.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			QuitRequested = true;
		}

		/// <summary>
		/// Unity opens the address in a browser; this stub only logs it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}

		internal static void Reset()
		{
			levelName = "";
			pendingLevel = null;
			pendingOperation = null;
			QuitRequested = false;
		}
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}
}
