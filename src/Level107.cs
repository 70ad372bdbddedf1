using UnityEngine;
/// <summary>
/// Level107 class.
/// </summary>
public class Level107 : MonoBehaviour 
{
	/// <summary>
	/// called by the level script when level has loaded.
	/// </summary>
	public void OnLevelLoad()
	{
		// Every hook only prints a log line; the printed text names Level108.
		print("Level108 Loaded");
	}

	/// <summary>
	/// called by the level script when level has been started.
	/// </summary>
	public  void OnLevelStart()
	{
		print("Level108 Started");
	}

	/// <summary>
	/// called by the level script when level has failed.
	/// </summary>
	public void OnLevelFailed()
	{
		print("Level108 Failed");
	}

	/// <summary>
	/// called by the level script when level has finished.
	/// </summary>
	public void OnLevelComplete()
	{
		print("Level108 Completed");
	}

}
