using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
/// <summary>
/// Level124 class.
/// </summary>
public class Level124 : MonoBehaviour 
{
    public PRO_DoorScript ProDoor1;
    public PRO_DoorScript ProDoor2;
    public PRO_DoorScript ProDoor3;

    public GameObject ProPrefab1;
    public GameObject ProPrefab2;
    public GameObject ProPrefab3;

	/// <summary>
	/// called by the level script when level has loaded.
	/// </summary>
	public void OnLevelLoad()
	{

	}
    public void OnLevelUnload()
    {
        // Sets the flag so the prologue HUD intro plays again the next time this level is entered.
        PrologueHUD.NeedsIntro = true;
    }
	/// <summary>
	/// called by the level script when level has been started.
	/// </summary>
	public  void OnLevelStart()
	{
		// Only prologue levels 1 to 3 are set up here; any other value only logs a message, and
		// all doors keep their current state.
		switch(CritterEscape.CurrentPrologueLevel)
		{
			case 1: 
				InitializePro1();
				break;
			case 2: 
				InitializePro2();
				break;
            case 3:
                InitializePro3();
                break;
                
			default: Debug.Log("Prologue Level: " + CritterEscape.CurrentPrologueLevel + " does not exist.");
				break;
		}
        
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
        // Completing prologue level 3 counts as finishing the tutorial; both flags are written
        // only once, and the event is tracked only the first time.
        if(CritterEscape.CurrentPrologueLevel == 3)
        {
            if (PlayerPrefs.GetInt("FLE_completeTutorial") == 0)
            {
                PlayerPrefs.SetInt("FLE_completeTutorial", 1);
                CritterEscape.TrackEvent("FLE_completeTutorial");
            }
            if (PlayerPrefs.GetInt("AC1") == 0)
            {
                PlayerPrefs.SetInt("AC1", 1);
            }
        }

	}

    void InitializePro1()
    {
        // Exactly one door is enabled per stage; the door fields must be assigned or this throws.
        ProDoor1.IsEnabled = true;
        ProDoor2.IsEnabled = false;
        ProDoor3.IsEnabled = false;

        if(ProPrefab1 != null)
        {
            GameObject.Instantiate(ProPrefab1);
        }
    }

    void InitializePro2()
    {
        ProDoor1.IsEnabled = false;
        ProDoor2.IsEnabled = true;
        ProDoor3.IsEnabled = false;

        if (ProPrefab2 != null)
        {
            GameObject.Instantiate(ProPrefab2);
        }
    }
    void InitializePro3()
    {
        ProDoor1.IsEnabled = false;
        ProDoor2.IsEnabled = false;
        ProDoor3.IsEnabled = true;

        if (ProPrefab3 != null)
        {
            GameObject.Instantiate(ProPrefab3);
        }
    }
}
