using UnityEngine;
/// <summary>
/// Level113 class.
/// </summary>
public class Level113 : MonoBehaviour 
{
	/// <summary>
	/// called by the level script when level has loaded.
	/// </summary>
	public void OnLevelLoad()
	{
		// Every hook only prints a log line; the printed text names Level112.
		print("Level112 Loaded");
	}

	/// <summary>
	/// called by the level script when level has been started.
	/// </summary>
	public  void OnLevelStart()
	{
		print("Level112 Started");
	}

	/// <summary>
	/// called by the level script when level has failed.
	/// </summary>
	public void OnLevelFailed()
	{
		print("Level112 Failed");
	}

	/// <summary>
	/// called by the level script when level has finished.
	/// </summary>
	public void OnLevelComplete()
	{
		print("Level112 Completed");
	}

}
