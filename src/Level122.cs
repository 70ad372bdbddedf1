using UnityEngine;
/// <summary>
/// Level122 class.
/// </summary>
public class Level122 : MonoBehaviour 
{
    public GameObject PRO1;
    public GameObject PRO2;
    public GameObject PRO3;
    public GameObject PRO4;
    public GameObject PRO5;
    public GameObject PRO6;
    public GameObject PRO7;
    public GameObject PRO8;
    public GameObject PRO9;
    public GameObject PRO10;
    public GameObject PRO11;
    public GameObject PRO12;
	/// <summary>
	/// called by the level script when level has loaded.
	/// </summary>
	public void OnLevelLoad()
	{
		GameObject proPrefab;
        // Picks the prologue prefab for the current prologue level, 1 to 12; any other value falls
        // back to PRO1.
        switch (CritterEscape.CurrentPrologueLevel)
        {
            case 1: proPrefab = PRO1;
                break;
            case 2: proPrefab = PRO2;
                break;
            case 3: proPrefab = PRO3;
                break;
            case 4: proPrefab = PRO4;
                break;
            case 5: proPrefab = PRO5;
                break;
            case 6: proPrefab = PRO6;
                break;
            case 7: proPrefab = PRO7;
                break;
            case 8: proPrefab = PRO8;
                break;
            case 9: proPrefab = PRO9;
                break;
            case 10: proPrefab = PRO10;
                break;
            case 11: proPrefab = PRO11;
                break;
            case 12: proPrefab = PRO12;
                break;

            default: proPrefab = PRO1;
                break;
        }

		// A slot left unassigned in the inspector is only logged, and nothing is spawned.
		if(proPrefab != null)
		{
			GameObject.Instantiate(proPrefab);
		}
		else
		{
            Debug.Log("Desired Prologue Level (" + CritterEscape.CurrentPrologueLevel + ") doesn't exist.");
		}
	}

	/// <summary>
	/// called by the level script when level has been started.
	/// </summary>
	public  void OnLevelStart()
	{
		print("Prologue Started");
	}

	/// <summary>
	/// called by the level script when level has failed.
	/// </summary>
	public void OnLevelFailed()
	{
		print("Prologue Failed");
	}

	/// <summary>
	/// called by the level script when level has finished.
	/// </summary>
	public void OnLevelComplete()
	{
		print("Prologue Level Completed");
	}

}
