using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class NPC_WelkScientist : CEEnemy
{
    public GameObject remote;
    public bool Alarmed; // Only true for scientists who are patrolling while the alarm is on!

    // Sounds
    public AudioClip sSink;
    public AudioClip sGassed;
    public AudioClip sFootstep1;
    public AudioClip sFootstep2;
    public AudioClip sFootstep3;
    public AudioClip sFootstep4;

    private bool HasBeenAlerted;
    private int IdleCounter;
    private int Suspecting;
    private bool HasEMCd;

    public override void OnInitialized()
    {
        base.OnInitialized();
        PathingEnabled = false;
        ObeysAnimationStates = true;

        SetFaction("Team2");
        ActivateAI(0.25f);
        RoamToCurrentWaypoint();
        animation.Play("walk");

        CritterEscape.TotalEnemies++;
        StartCoroutine(FootstepsRoutine());
    }

    public override void OnWaypointReached()
    {
        base.OnWaypointReached();
    }

    public override void OnDestinationReached()
    {
        base.OnDestinationReached();
        RoamToNextWaypoint();
    }

    public override void OnAITick()
    {
        base.OnAITick();
		
		if (CritterEscape.GameplayActive)
		{
			// The distance is squared: 30 below is about 5.5 units, and AttackRange is compared as
			// a squared value too.
			float distance = (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude;
			if (CritterEscape.Player.HulkMode || CritterEscape.Player.MightyMuckActive)
			{
            	// HasDied makes sure a rampage kill is counted only once. The object stays for 2
            	// seconds so the death animation can play.
            	if (distance <= CritterEscape.Player.AttackRange && !HasDied)
                {
                    CurrentAnimationState = RECharacter.AnimationStates.ACTION;
                    CritterEscape.PlaySound(sDeath, Vector3.zero);
                    CritterEscape.EnemiesDefeated++;
                    CritterEscape.Player.HulkAttack(CachedTransform);
                    remote.renderer.enabled = false;
                    StopCoroutine("AttackRoutine");
                    HasDied = true;
                    animation.Play("death");
                    CritterEscape.TrackEvent("Total Enemies Defeated", true);
                    CritterEscape.TrackEvent("Total Enemies Defeated by Rampage", true);
                    AchievementsManager.CheckForAchievement("ScientistsKOd", ++CritterEscape.ScientistsKOd);
					Destroy(gameObject, 2f);
                    return;
            	}
			}
	
            // A gaseous player close by stuns the enemy
            if (CritterEscape.Player.GaseousMode && distance <= 30f)
            {
                if (!Stunned)
                {
                    remote.renderer.enabled = false;
                    StopCoroutine("AttackRoutine");
                    Stun(4f);
                    CritterEscape.PlaySound(sGassed, Vector3.zero);
                    animation.Play("dazed");
                }
                // While a gaseous player stays close, every tick returns here, and the stun is
                // only applied again once it has worn off.
                return;
            }

            // If encumbered, stop doing stuff
            if (!Encumbered())
            {
				// Assign a new idle location if idle for too long
                if (IsIdle)
                {
                    IdleCounter++;
                    // Applies after six idle ticks in a row.
                    if (IdleCounter > 5)
                    {
                        AtDestination = false;
                        IdleCounter = 0;
                        return;
                    }
                }
                else IdleCounter = 0;

                // Not-Alarmed Scientists
                if (!CritterEscape.Alarmed && !Alarmed)
				{
					// If the player is visible, alert the guard and activate the alarm
					// But only if they aren't disguised
					if (!CritterEscape.Player.DisguiseMode && !CritterEscape.Player.StealthMode && ObjectInFieldOfView(CritterEscape.Player.CachedTransform))
					{
						// Nerd hat makes enemies temporarily confused
						if (CritterEscape.ActiveHat == "Nerd")
						{
							// HasEMCd is never reset, so each scientist is confused only once.
							// With the Nerd hat worn, a seen player never sets off the alarm.
							if (!HasEMCd)
							{
								HasEMCd = true;
								ActionDelay(2f);
								animation.Play("confused");
								// Targetted SFX for hearing my Nerd-shock
								CritterEscape.PlaySound(Resources.Load("Game Sounds/emc2") as AudioClip, Vector3.zero, 1.0f - (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f);
							}
						}
						// Ninja Hat makes enemies suspicious (lower chance of an alarm)
						else if (CritterEscape.ActiveHat == "Ninja" && Suspecting < 3)
						{
							if (Suspecting == 0)
							{
								ActionDelay(0.5f);
								animation.Play("confused");
								// Exclamation point
								GameObject emote = (GameObject)Instantiate(pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2.0f, Quaternion.identity);
								emote.transform.parent = CachedTransform;
							}
							// Suspecting is not reset when the player leaves view, so sightings
							// add up. On the fourth sighted tick, the scientist attacks.
							++Suspecting;
						}
						else
						{
							// This reset lets the Ninja hat buy three more sightings afterwards.
							Suspecting = 0;
							// Exclamation point
							GameObject emote = (GameObject)Instantiate(pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2.0f, Quaternion.identity);
							emote.transform.parent = CachedTransform;
							PerformAttack();
						}
					}
					// Otherwise, go back to normal movement
					else // Player is NOT in front of this enemy and alarm is off
					{
					    Speed = WalkSpeed;
					    RoamToCurrentWaypoint();
					}
				}
				// Alarmed, return to normal behaviour
				else if (Alarmed && !CritterEscape.Alarmed)
				{
					Alarmed = false;
					
					remote.renderer.enabled = false; // Hide remote
					StopCoroutine("AttackRoutine"); // Cancels attack routine
					
					Speed = WalkSpeed;
					RoamToNextWaypoint(); // Carries on where it left off
				}
            }
		}
    }

    public void PerformAttack()
    {
        // Both calls use the name string, so starting again first stops any attack already
        // running.
        StopCoroutine("AttackRoutine");
        StartCoroutine("AttackRoutine");
    }

    IEnumerator AttackRoutine()
    {
        ActionDelay(6f);
        CritterEscape.PlaySound(sAlerted, Vector3.zero);

        // Track that the player was seen by an enemy
        if (!HasSeenPlayer)
        {
            HasSeenPlayer = true;
            CritterEscape.TimesSeenByEnemies++;
        }

        // Stop moving
        SetDestination(CachedTransform.position);
        Speed = 0;
        animation.Play("attack");
        remote.renderer.enabled = true;

        // If the scientist is stunned or dies, or the game ends, during this wait, no alarm is
        // raised.
        yield return new WaitForSeconds(1.5f);
        // If the game hasn't ended by now...
        if (CritterEscape.GameplayActive && !Stunned && !HasDied)
        {
            // Activate the alarm!
            Alarmed = true;
            CritterEscape.ActivateAlarm();

            if (!HasBeenAlerted) // Count only the first alert of this scientist
            {
                HasBeenAlerted = true;
                AchievementsManager.CheckForAchievement("ScientistsAlerted", ++CritterEscape.ScientistsAlerted);
            }

            yield return new WaitForSeconds(2f);

            // Hide remote and give them the "remote holding" idle
            remote.renderer.enabled = false;
            animation.Play("combat_idle");

            yield return new WaitForSeconds(2f);
            RoamToCurrentWaypoint();
            Speed = WalkSpeed;
        }
        else remote.renderer.enabled = false;
    }
	
	public override void OnStatModified(string theStat, float byAmount)
    {
        base.OnStatModified(theStat, byAmount);
    }
	
	public override void OnDestroyed()
    {
        base.OnDestroyed();
    }

    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
    }
	
    public override void Melt()
    {
        base.Melt();

        // Stops a scientist already killed in rampage mode from being counted again.
        if (!HasDied)
        {
            AchievementsManager.CheckForAchievement("ScientistsKOd", ++CritterEscape.ScientistsKOd);
            CurrentAnimationState = RECharacter.AnimationStates.ACTION;
            CritterEscape.EnemiesDefeated++;
            HasDied = true;
            Speed = 0;
            animation.Play("sink");
            CritterEscape.PlaySound(sSink, Vector3.zero, 0.7f);
            Destroy(gameObject, 1.5f);
        }
    }

    IEnumerator FootstepsRoutine()
    {
        while (!HasDied)
        {
            if (CritterEscape.Player != null)
            {
                // Within range = 40 units
                float distance = (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude;
                // 1600 is 40 squared. Out of range, the loop just waits one frame.
                if (distance < 1600)
                {
                    // Calculate footstep speed based on move speed
                    // Walking footsteps are slow enough to play at default speed
                    // Running footsteps are fast, so decrease the delay
                    float footStepMultiplier = (RunSpeed / (Speed > 0 ? Speed : WalkSpeed));
                    if (!IsIdle && CritterEscape.GameplayActive)
                    {
                        // Volume reaches 0 at a squared distance of 800, about 28 units.
                        float volume = 1.0f - distance * 0.000625f - 0.5f; // Fades out with distance
						if (volume < 0.0f) volume = 0.0f;
                        CritterEscape.PlaySound(GetRandomFootStep(), Vector3.zero, volume);
                    }
                    yield return new WaitForSeconds(0.3f * footStepMultiplier);
                }
            }
            yield return null;
        }
    }

    private AudioClip GetRandomFootStep()
    {
        // Random.seed is shared, so this also changes the sequence seen by every other Random
        // caller.
        ++Random.seed; // Change seed before each roll
        // The integer maximum is exclusive, so the result is 1 to 4 and the default case returns
        // the fourth clip.
        int random = Random.Range(1, 5);
        switch (random)
        {
            case 1:
                return sFootstep1;
            case 2:
                return sFootstep2;
            case 3:
                return sFootstep3;
            default:
                return sFootstep4;
        }
    }
}
