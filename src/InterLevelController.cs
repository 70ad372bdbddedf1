using System.Collections;
using UnityEngine;

public class InterLevelController : MonoBehaviour 
{
	public AudioClip ChallengeComplete;
	public AudioClip LevelComplete;
	public AudioClip NewItem;
	
	public AudioClip sRetry;
	public AudioClip sNext;
	public AudioClip sMain;
	
	/// <summary>
	/// Sets up what the player sees in the pre and post menus.
	/// </summary>
	void Start () 
	{
		CritterEscape.DisplayMenu("NONE");
		
		// Pre-level takes precedence over bonus; both flags are cleared afterwards so the next
		// visit defaults to post-level.
		if (CritterEscape.IsPreLevel)
		{
			SetupPreLevelScene();
		}
		else if (CritterEscape.IsBonus)
		{
			SetupPostBonusLevelScene();
		}
		else 
		{
			SetupPostLevelScene();
		}
		
		CritterEscape.IsPreLevel = false;
		CritterEscape.IsBonus = false;
		// Registers this controller globally for menu code to reach.
		CritterEscape.InterLevelControl = this;
	}
	
	/// <summary>
	/// Plays a sound, and displays the PreLevel Title and buttons.
	/// </summary>
	void SetupPreLevelScene()
	{
		CritterEscape.PlaySound(NewItem, Vector3.zero);
		CritterEscape.DisplayMenu("PreLevelMenu");
	}
	
	/// <summary>
	/// Sets up the post level scene.
	/// </summary>
	void SetupPostLevelScene()
	{
		// Non-bonus levels play the challenge sound only when both the achievement and the hidden
		// item were earned.
		if (CritterEscape.GotAchievement && CritterEscape.FoundHiddenItem)
		{
			StartCoroutine("PlayAchievmentSound");
		}

		CritterEscape.PlaySound(LevelComplete, Vector3.zero);
		
		CritterEscape.DisplayMenu("PostLevelMenu");
	}
	
	/// <summary>
	/// Play the sounds for a bonus level, and then display the post bonus menu.
	/// </summary>
	void SetupPostBonusLevelScene()
	{
		StartCoroutine("PlayAchievmentSound");
		CritterEscape.PlaySound(LevelComplete, Vector3.zero);
		CritterEscape.DisplayMenu("PostBonusMenu");
	}
	
	//Play the achievement sound.
	IEnumerator PlayAchievmentSound()
	{
		// Delayed two seconds so it follows the level-complete sound instead of overlapping it.
		yield return new WaitForSeconds(2f);
		CritterEscape.PlaySound(ChallengeComplete, Vector3.zero);
	}
}
