using UnityEngine;
/// <summary>
/// Level10 class.
/// </summary>
public class Level10 : MonoBehaviour 
{
	/// <summary>
	/// called by the level script when level has loaded.
	/// </summary>
	public void OnLevelLoad()
	{

	}

	/// <summary>
	/// called by the level script when level has been started.
	/// </summary>
	public  void OnLevelStart()
	{
		// Only logs; the load hook is empty.
		print("Level10 Started");
	}

	/// <summary>
	/// called by the level script when level has failed.
	/// </summary>
	public void OnLevelFailed()
	{
		print("Level10 Failed");
	}

	/// <summary>
	/// called by the level script when level has finished.
	/// </summary>
	public void OnLevelComplete()
	{
		print("Level10 Completed");
	}

}
