using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
/// <summary>
/// Level12 class.
/// </summary>
public class Level12 : MonoBehaviour 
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
	}

	/// <summary>
	/// called by the level script when level has failed.
	/// </summary>
	public void OnLevelFailed()
	{
	}

	/// <summary>
	/// called by the level script when level has finished.
	/// </summary>
	public void OnLevelComplete()
	{
        // A missing key reads as 0, so the event is tracked only on the first completion; the flag
        // that is set afterwards blocks any repeat.
        if (PlayerPrefs.GetInt("FLE_completeMuckLabs1") == 0)
        {
            PlayerPrefs.SetInt("FLE_completeMuckLabs1", 1);
            CritterEscape.TrackEvent("completeMuckLabs1");
        }
	}
}
