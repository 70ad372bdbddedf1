/*
 * On player contact this hat pickup puts the hat on in the UI, updates pickup statistics and
 * achievements, gives the player the uniform and destroys itself. Each instance also raises the
 * level's pickup total when it initializes.
 */
using UnityEngine;

public class Pickup_WelkUniform : CEPickup {

	public override void OnActivate (GameObject source)
	{
		base.OnActivate (source);
		
		CEPlayer p = source.gameObject.GetComponent<CEPlayer>();
		
		if(p != null)
		{
			xmGameUI.instance.hatSlider.HatOn();

			CritterEscape.PickupsCollected++;
			
			CritterEscape.TrackEvent("Total Pickups Collected", true);
			CritterEscape.TrackEvent("Total Welk Hat Pickups Collected", true);
			
			// Pre-increment hands the already updated count to the achievement check.
			AchievementsManager.CheckForAchievement("WelkHatPickupsCollected", ++CritterEscape.WelkHatPickupsCollected);
			AchievementsManager.CheckForAchievement("TotalPickupsCollected", ++CritterEscape.TotalPickupsCollected);
			
			p.ActivateWelkUniform();
			
			Destroy (gameObject);
		}
	}

	public override void OnInitialized ()
	{
		base.OnInitialized ();

		CritterEscape.TotalPickups++;
	}
}
