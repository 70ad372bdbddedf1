using UnityEngine;
/// <summary>
/// Level128 class.
/// </summary>
public class Level128 : MonoBehaviour 
{
	/// <summary>
	/// called by the level script when level has loaded.
	/// </summary>
	public void OnLevelLoad()
	{
		// Every hook only prints a log line; there is no level logic.
		print("Level128 Loaded");
	}

	/// <summary>
	/// called by the level script when level has been started.
	/// </summary>
	public  void OnLevelStart()
	{
		print("Level128 Started");
	}

	/// <summary>
	/// called by the level script when level has failed.
	/// </summary>
	public void OnLevelFailed()
	{
		print("Level128 Failed");
	}

	/// <summary>
	/// called by the level script when level has finished.
	/// </summary>
	public void OnLevelComplete()
	{
		print("Level128 Completed");
	}

}
