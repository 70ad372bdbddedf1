using UnityEngine;
using System.Collections;
/// <summary>
/// Level1 class.
/// </summary>
public class Level1 : MonoBehaviour 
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
        // Runs a short coroutine that waits two frames before setting up the player and alarm.
        StartCoroutine("Hulk");


	}

	/// <summary>
	/// called by the level script when level has failed.
	/// </summary>
	public void OnLevelFailed()
	{
		print("Level1 Failed");
	}

	/// <summary>
	/// called by the level script when level has finished.
	/// </summary>
	public void OnLevelComplete()
	{
		print("Level1 Completed");
	}

    IEnumerator Hulk()
    {
        // Two end-of-frame waits let other start-up work run before the player is used.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (CritterEscape.Player != null)
            CritterEscape.Player.ActivateMinorCrystalPower();

        CritterEscape.ActivateRalvinexAlarm();
    }
}
