using UnityEngine;
/// <summary>
/// Level126 class.
/// </summary>
public class Level126 : MonoBehaviour 
{
	/// <summary>
	/// called by the level script when level has loaded.
	/// </summary>
	public void OnLevelLoad()
	{
		print("Level126 Loaded");
	}

	/// <summary>
	/// called by the level script when level has been started.
	/// </summary>
	public  void OnLevelStart()
	{
		print("Level126 Started");
	}

	/// <summary>
	/// called by the level script when level has failed.
	/// </summary>
	public void OnLevelFailed()
	{
		print("Level126 Failed");
	}

	/// <summary>
	/// called by the level script when level has finished.
	/// </summary>
	public void OnLevelComplete()
	{
		print("Level126 Completed");
	}

}
