/*
 * A laser grid trap that stays lit for Duration seconds, then activates every grid in Conductors
 * and turns itself off, so grids can fire in a chain. Each activation first stops a running TurnOn
 * by name, then turns the grid off if active or starts TurnOn again. OnTriggerCharacter slices the
 * player unless the player has died, has MightyMuck active or wears the Kilowatt hat; it slices
 * rescued critters and enemies under similar rules, exempts NPC_TCB3 and does nothing once the
 * last bonus crystal is collected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trap_LaserGrid : CETrap {
	
	public GameObject lasers;

	public bool ActivateOnStart;
	public float Duration;

	public List<Trap_LaserGrid> Conductors;

	/// <summary>
	/// Lets the ActivateOnStart activation show the lasers even when gameplay isn't active yet;
	/// TurnOn clears it after one use.
	/// </summary>
	private bool forceRender;
	
	IEnumerator TurnOn()
	{
		IsActive = true;

		if(CritterEscape.GameplayActive || forceRender)
		{
			forceRender = false;
			lasers.renderer.enabled = true;
		}
		
		if(sActivate != null && CritterEscape.GameplayActive)
			CritterEscape.PlaySound(sActivate, CachedTransform.position, 4f);

		yield return new WaitForSeconds(Duration);

		// If the grid was turned off during the wait, the chain isn't passed on and nothing more
		// happens.
		if(IsActive)
		{
			foreach(Trap_LaserGrid lg in Conductors)
			{
				// Each conductor is activated with this grid as source before this grid turns off.
				lg.Activate(this.gameObject);
			}
		
			TurnOff();
		}
	}
	
	void TurnOff()
	{
		IsActive = false;
		lasers.renderer.enabled = false;
	}
	
	public override void OnTriggerCharacter (Collider obj)
	{
		base.OnTriggerCharacter (obj);
		
		if(obj == null)
			return;
		
		if(obj.gameObject == null)
			return;
		
		if(CritterEscape.LastBonusCrystalCollected)
			return;

		CEPlayer cep = obj.gameObject.GetComponent<CEPlayer>();
		
		if(AffectsPlayer && cep != null && !cep.HasDied && !cep.MightyMuckActive && CritterEscape.ActiveHat != "Kilowatt")
		{
			if(cep.HulkMode)
				cep.HulkStop ();

			CritterEscape.TrackEvent("Total Times Defeated", true);
			CritterEscape.TrackEvent("Total Times Defeated by Laser Grids", true);
			AchievementsManager.CheckForAchievement("KOdByLaserGrid", ++CritterEscape.KOdByLaserGrid);
			AchievementsManager.CheckForAchievement("KOdByTraps", ++CritterEscape.KOdByTraps);

			cep.SetSliced();
		}
		
		if(AffectsEnemies && cep == null)
		{
			CECharacter enemy = obj.GetComponent<CECharacter>();
			
			if(enemy != null)
			{
				// do not allow TCB3 to get slaughtered
				if(obj.GetComponent<NPC_RescuedCritter>() != null)
				{
					if(CritterEscape.Player != null && !CritterEscape.Player.MightyMuckActive && CritterEscape.ActiveHat != "Kilowatt")
					{
						CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
						CritterEscape.TrackEvent("Total Caged Critters Defeated by Laser Grids", true);
						AchievementsManager.CheckForAchievement("CrittersSacrificed", ++CritterEscape.CrittersSacrificed);

						enemy.Slice();
					}
				}
				else if(obj.GetComponent<NPC_TCB3>() == null)
				{
					CritterEscape.TrackEvent("Total Enemies Defeated", true);
					CritterEscape.TrackEvent("Total Enemies Defeated by Laser Grids", true);
					AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", ++CritterEscape.KOdEnemiesWithTraps);

					enemy.Slice();
				}
			}
		}
	}
	
	public override void OnActivate (GameObject source)
	{
		base.OnActivate (source);

		// StopCoroutine with a string only stops coroutines started by name, which is why TurnOn
		// is started with "TurnOn" below; an earlier run can then no longer relay to conductors or
		// turn the grid off.
		StopCoroutine ("TurnOn");

		if(IsActive)
		{
			TurnOff();
		}
		else
		{
			StartCoroutine("TurnOn");
		}
	}
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		
		if(!IsActive)
		{
			lasers.renderer.enabled = false;
		}

		if(ActivateOnStart)
		{
			// Set before Activate so the first TurnOn enables the laser renderer whatever
			// GameplayActive is.
			forceRender = true;
			Activate(gameObject);
		}
	}
}
