/*
 * A fire trap whose flames toggle on activation and burn the characters they touch. TurnOn starts
 * emission at once but sets IsActive only after 0.5 s, while TurnOff clears both together.
 * OnTriggerCharacter burns the player unless the player has died, has MightyMuck active or wears
 * the Fire hat; with the Fire hat it instead spawns smoke and stops emission. Rescued critters and
 * enemies burn under their own statistics, and NPC_TCB3 is exempt. OnInitialized applies the
 * starting IsActive state and then starts the activation timer.
 */
using UnityEngine;
using System.Collections;

public class Trap_Firepit : CETrap {
	
	public ParticleEmitter fire;
	
	IEnumerator TurnOn()
	{
		fire.emit = true;
		
		if(sActivate != null && CritterEscape.GameplayActive)
			CritterEscape.PlaySound(sActivate, CachedTransform.position, 5.3f);
		
		// During this half-second warm-up the flames show but IsActive is still false.
		yield return new WaitForSeconds(0.5f);
		
		IsActive = true;
	}
	
	void TurnOff()
	{
		fire.emit = false;
		IsActive = false;
	}

	public override void OnTriggerCharacter (Collider obj)
	{
		base.OnTriggerCharacter (obj);
		
		if(obj == null)
			return;
		
		if(obj.gameObject == null)
			return;
		
		
		CEPlayer cep = obj.gameObject.GetComponent<CEPlayer>();
		
		if(AffectsPlayer && cep != null)
		{			
			// A dead or MightyMuck player without the Fire hat falls through both branches and
			// nothing happens.
			if(!cep.HasDied && !cep.MightyMuckActive && CritterEscape.ActiveHat != "Fire")
			{
				if(cep.HulkMode)
					cep.HulkStop ();
				
				CritterEscape.TrackEvent("Total Times Defeated", true);
				CritterEscape.TrackEvent("Total Times Defeated by Fire Pits", true);
				AchievementsManager.CheckForAchievement("KOdByFirePit", ++CritterEscape.KOdByFirePit);
				AchievementsManager.CheckForAchievement("KOdByTraps", ++CritterEscape.KOdByTraps);
				
				cep.SetBurned();
			}
			else if(CritterEscape.ActiveHat == "Fire")
			{
				GameObject s = (GameObject) Instantiate(CritterEscape.SmokePrefab);
				
				Vector3 dir = (Camera.mainCamera.transform.position - CachedTransform.position).normalized;
				s.transform.position = CachedTransform.position + dir *2f;
				
				s.transform.parent = CachedTransform;
				
				// Only emission stops here; IsActive keeps its value.
				fire.emit = false;
			}
		}
		
		// The cep == null check keeps the player from also being handled as an enemy.
		if(AffectsEnemies && cep == null)
		{
			CECharacter enemy = obj.GetComponent<CECharacter>();
			
			if(enemy != null)
			{
				// do not allow TCB3 to get slaughtered
				if(obj.GetComponent<NPC_RescuedCritter>() != null)
				{
					// Rescued critters are spared while the player has MightyMuck active or wears
					// the Fire hat.
					if(CritterEscape.Player != null && !CritterEscape.Player.MightyMuckActive && CritterEscape.ActiveHat != "Fire")
					{
						CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
						CritterEscape.TrackEvent("Total Caged Critters Defeated by Fire Pits", true);
						AchievementsManager.CheckForAchievement("CrittersSacrificed", ++CritterEscape.CrittersSacrificed);
						
						enemy.Burn();
					}
				}
				else if(obj.GetComponent<NPC_TCB3>() == null)
				{
					CritterEscape.TrackEvent("Total Enemies Defeated", true);
					CritterEscape.TrackEvent("Total Enemies Defeated by Fire Pits", true);
					AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", ++CritterEscape.KOdEnemiesWithTraps);
					
					enemy.Burn();
				}
			}
		}
	}

	public override void OnActivate (GameObject source)
	{
		base.OnActivate (source);
		
		// During TurnOn's warm-up IsActive is still false, so activating then starts another
		// TurnOn.
		if(IsActive)
		{
			TurnOff();
		}
		else
		{
			StartCoroutine(TurnOn());
		}
	}
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		
		if(IsActive)
		{
			StartCoroutine(TurnOn());
		}
		else
		{
			TurnOff();
		}

		StartActivationTimer ();
	}
}
