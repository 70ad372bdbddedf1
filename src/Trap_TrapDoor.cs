/*
 * Runs an ooze pit trap. A player who steps on the closed pit starts a timed cycle that opens it,
 * keeps it open for 4.5 seconds and closes it again. While the pit is open, characters on it are
 * melted, counted in stats and achievements, and pulled toward its centre. Colliders that enter
 * while it is closed are stored and replayed by OnEnterFrame once it opens. OnInitialized must run
 * before any trigger, because it creates the victim list and starts the pull loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trap_TrapDoor : CETrap
{
	public GameObject AnimatedAsset;

	public ParticleEmitter Bubbles;

	public bool IsOpen;

	public bool IsOpening;

	public bool IsClosing;

	/// <summary>
	/// Cleared only at the end of TurnOn, so player triggers during the 5.7 second cycle start
	/// nothing new.
	/// </summary>
	private bool IsCycling;

	private List<Transform> Victims;

	/// <summary>
	/// Measured from the trigger: bubbles and the opening animation start at 0.7 s, the pit becomes
	/// lethal at 1.2 s, and it closes at 5.7 s.
	/// </summary>
	private IEnumerator TurnOn()
	{
		yield return new WaitForSeconds(0.7f);
		Bubbles.emit = true;
		StartCoroutine("OpenPitTexture");
		if (sActivate != null && CritterEscape.GameplayActive)
		{
			CritterEscape.PlaySound(sActivate, CachedTransform.position, 4f);
		}
		yield return new WaitForSeconds(0.5f);
		IsOpen = true;
		yield return new WaitForSeconds(4.5f);
		TurnOff();
		IsCycling = false;
	}

	public override void OnEnterFrame()
	{
		// Colliders that entered while the pit was closed may still be on it, so they are handled
		// here without a new trigger. Clearing the list keeps them from being handled twice.
		if (IsOpen && ResidingColliders.Count > 0)
		{
			foreach (Collider resident in ResidingColliders)
			{
				OnTriggerCharacter(resident);
			}
			ResidingColliders.Clear();
		}
	}

	private void TurnOff()
	{
		Bubbles.emit = false;
		StartCoroutine("ClosePitTexture");
		IsOpen = false;
	}

	public override void OnTriggerCharacter(Collider obj)
	{
		base.OnTriggerCharacter(obj);
		if (obj == null)
		{
			return;
		}
		if (obj.gameObject == null)
		{
			return;
		}
		// After the last bonus crystal is collected, the pit neither harms anyone nor records new
		// colliders.
		if (CritterEscape.LastBonusCrystalCollected)
		{
			return;
		}
		if (IsOpen)
		{
			CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();
			// Mighty Muck or the Hazmat hat protects the player. The counters are pre-incremented
			// so the achievement check sees the new total.
			if (AffectsPlayer && player != null && !player.HasDied && !player.MightyMuckActive && CritterEscape.ActiveHat != "Hazmat")
			{
				if (player.HulkMode)
				{
					player.HulkStop();
				}
				CritterEscape.TrackEvent("Total Times Defeated", true);
				CritterEscape.TrackEvent("Total Times Defeated by Ooze Pits", true);
				AchievementsManager.CheckForAchievement("KOdByOozePit", ++CritterEscape.KOdByOozePit);
				AchievementsManager.CheckForAchievement("KOdByTraps", ++CritterEscape.KOdByTraps);
				player.SetMelted();
				DrawIn(player.CachedTransform);
			}
			else if (AffectsEnemies && player == null)
			{
				CECharacter character = obj.GetComponent<CECharacter> ();
				if (character != null)
				{
					if (obj.GetComponent<NPC_RescuedCritter>() != null)
					{
						// Rescued critters die only when the player lacks the same protection.
						if (CritterEscape.Player != null && !CritterEscape.Player.MightyMuckActive && CritterEscape.ActiveHat != "Hazmat")
						{
							CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
							CritterEscape.TrackEvent("Total Caged Critters Defeated by Ooze Pits", true);
							AchievementsManager.CheckForAchievement("CrittersSacrificed", ++CritterEscape.CrittersSacrificed);
							if (!character.HasDied)
							{
								character.Melt();
								DrawIn(character.CachedTransform);
							}
						}
					}
					else
					{
						// NPC_TCB3 characters are ignored completely and are not counted.
						if (obj.GetComponent<NPC_TCB3>() != null)
						{
							return;
						}
						CritterEscape.TrackEvent("Total Enemies Defeated", true);
						CritterEscape.TrackEvent("Total Enemies Defeated by Ooze Pits", true);
						AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", ++CritterEscape.KOdEnemiesWithTraps);
						if (!character.HasDied)
						{
							character.Melt();
							DrawIn(character.CachedTransform);
						}
					}
				}
			}
		}
		else
		{
			// Contains keeps each collider in the list only once until OnEnterFrame replays it.
			if (!ResidingColliders.Contains(obj))
			{
				ResidingColliders.Add(obj);
			}
			// Only a player who is not in disguise starts the opening sequence, and only when no
			// earlier sequence is still running.
			CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();
			if (player != null && !player.DisguiseMode && !IsCycling)
			{
				IsCycling = true;
				StartCoroutine(TurnOn());
			}
		}
	}

	public override void OnInitialized()
	{
		base.OnInitialized();
		// An offset of 0 is the closed look and -0.5 is the open look.
		AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		Bubbles.emit = false;
		IsActive = true;
		Victims = new List<Transform>();
		StartCoroutine("TractorLoop");
	}

	private IEnumerator TractorLoop()
	{
		// While idle it polls every 0.3 s. Once any victim is registered it pulls on every physics
		// step. Victims are never removed, and destroyed ones are skipped by the null check.
		while (true)
		{
			if (Victims.Count > 0)
			{
				TractorObjects();
				yield return new WaitForFixedUpdate();
				continue;
			}
			yield return new WaitForSeconds(0.3f);
		}
	}

	private void DrawIn(Transform theVictim)
	{
		if (!Victims.Contains(theVictim))
		{
			Victims.Add(theVictim);
		}
	}

	private void TractorObjects()
	{
		foreach (Transform victim in Victims)
		{
			if (victim != null)
			{
				TractorObject(victim);
			}
		}
	}

	private void TractorObject(Transform t)
	{
		// The direction is normalised before y is zeroed, so the pull stays horizontal at up to 4
		// units per second.
		Vector3 pullDir = (CachedTransform.position - t.position).normalized;
		pullDir.y = 0f;
		t.position += pullDir * Time.deltaTime * 4f;
	}

	private IEnumerator OpenPitTexture()
	{
		if (IsClosing)
		{
			// Stopping the close routine first keeps the two routines from both moving the offset.
			StopCoroutine("ClosePitTexture");
			IsClosing = false;
		}
		IsOpening = true;
		while (IsOpening)
		{
			float y = AnimatedAsset.renderer.material.GetTextureOffset("_MainTex").y;
			// It moves 0.05 per frame, so going from 0 takes about ten frames, and then the offset
			// snaps exactly to -0.5.
			if (y > -0.5f)
			{
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, y - 0.05f));
				yield return null;
				continue;
			}
			IsOpening = false;
			AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, -0.5f));
		}
	}

	private IEnumerator ClosePitTexture()
	{
		if (IsOpening)
		{
			StopCoroutine("OpenPitTexture");
			IsOpening = false;
		}
		IsClosing = true;
		while (IsClosing)
		{
			float y = AnimatedAsset.renderer.material.GetTextureOffset("_MainTex").y;
			// This mirrors the opening routine, stepping up by 0.05 per frame until the offset
			// snaps to 0.
			if (y < 0f)
			{
				AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, y + 0.05f));
				yield return null;
				continue;
			}
			IsClosing = false;
			AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		}
	}
}
