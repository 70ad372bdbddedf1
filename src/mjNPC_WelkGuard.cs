/*
 * Drives a guard enemy's AI, run through OnAITick. Each tick first checks whether the player's
 * power modes knock the guard out or stun it. It then either pursues, salutes or drops the current
 * Target, or scans for a nearby Team1 unit to take as its target, and falls back to roaming
 * waypoints when nothing is sighted. Target, LastTarget and the target's Assailants list are kept
 * in step, and DropTarget undoes all three. Attacks and salutes run as coroutines behind
 * ActionDelay, while footsteps and voice clips run on their own coroutines, with flavor and
 * deaggro clips sharing one cooldown flag.
 */
using System.Collections;
using UnityEngine;

public class mjNPC_WelkGuard : CEEnemy {

     public mjNPC_WelkGuard(){ }

     public override void  OnInitialized() {
			base.OnInitialized();

            // Setup runs after base.OnInitialized so these values override whatever the base class
            // set.
            ObeysAnimationStates = true;
            PathSeeker.removeFirst = true;   //remove first waypoint since it is always the node under the agent

            WalkSpeed = 4.5f;
            SetFaction("Team2");
            ActivateAI(0.25f);
            RoamToCurrentWaypoint();
            animation.Play("combat_idle");

            // Caches this guard's own CECharacter so it can add itself to, and remove itself from,
            // a target's Assailants list.
            me = GetComponent<CECharacter>();
            AlertReady = true;
            ResetTargetTimer = 0;

            // Counts each initialized guard once in the shared total.
            CritterEscape.TotalEnemies++;

            StartCoroutine(FootstepsRoutine());
            // Starting the cooldown here keeps the guard from playing a flavor or deaggro clip
            // during its first 3 to 7 seconds.
            StartCoroutine(FlavorClipDelay());
	 }

     public override void  OnWaypointReached() {

			base.OnWaypointReached();

     }
     
     public override void  OnDestinationReached() {

			base.OnDestinationReached();

			// A guard with a target keeps chasing it and only moves on to the next waypoint when
			// it has none.
			if (Target == null)
			{
				RoamToNextWaypoint();
			}

     }

     public override void OnAITick()
     {
			base.OnAITick();

            if (CritterEscape.GameplayActive && !HasDied)
            {
                // sqrMagnitude gives the squared distance, so every later threshold in this method
                // is in squared units; for example, 20 means about 4.5 units and 30 about 5.5
                // units.
                float distance = (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude;

                if (CritterEscape.Player.HulkMode || CritterEscape.Player.MightyMuckActive)
                {
                    // A rampage knock-out returns at once, so the rest of the tick (chasing,
                    // scanning, roaming) is skipped, and HasDied keeps later ticks out of this
                    // block.
                    if (distance <= CritterEscape.Player.AttackRange && !HasDied)
                    {
                        CurrentAnimationState = AnimationStates.ACTION;
                        CritterEscape.PlaySound(sDeath, Vector3.zero);
                        CritterEscape.EnemiesDefeated++;
                        CritterEscape.Player.HulkAttack(CachedTransform);
                        HasDied = true;
                        animation.Play("knockdown");

                        CritterEscape.TrackEvent("Total Enemies Defeated", true);
                        CritterEscape.TrackEvent("Total Enemies Defeated by Rampage", true);

                        // The counter is incremented before the call, so the new total is what gets
                        // checked.
                        AchievementsManager.CheckForAchievement("WelkGuardsKOd", ++CritterEscape.WelkGuardsKOd);

                        Destroy(gameObject, 2.0f);
                        return;
                    }
                }

                if (CritterEscape.Player.GaseousMode)
                {
                    // The !Stunned check stops a new 3-second stun and the gas sound from firing
                    // again on every tick while the guard is already stunned.
                    if (distance <= 30 && !Stunned)
                    {
                        Stun(3);
                        CritterEscape.PlaySound(sGassed, Vector3.zero);
                        animation.Play("dazed");
                        return;
                    }
                }

                // ResetTargetTimer counts ticks spent on the current target. Once it reaches 5,
                // control falls to the scan branch below, which resets it and looks for the
                // nearest unit again, so the target is re-checked every fifth tick.
                if ((Target != null) && (ResetTargetTimer < 5))
                {
                    ResetTargetTimer++;

                    if (!CritterEscape.Player.StealthMode)
                    {
                        distance = (CachedTransform.position - Target.CachedTransform.position).sqrMagnitude;

                        // The squared range is ViewDistance squared times 1.4 times EnemyViewMod,
                        // so with a mod of 1 the guard keeps a target out to about 1.18 times
                        // ViewDistance. An active alarm keeps it in range no matter the distance.
                        if (distance < ViewDistance * ViewDistance * 1.4f * CritterEscape.EnemyViewMod || CritterEscape.Alarmed)
                        {
                            if (CritterEscape.Player.DisguiseMode)
                            {
                                PerformSalute(Target);
                                Speed = WalkSpeed;
                            }
                            else if (distance <= 20)
                            {
                                if (!Target.HasDied)
                                {
                                    if (!(Target.gameObject == CritterEscape.Player.gameObject && CritterEscape.Player.HulkMode))
                                    {
                                        PerformAttack(Target);
                                    }
                                }
                                else
                                {
                                    DropTarget();
                                }
                            }
                            else
                            {
                                SetDestination(Target.CachedTransform.position);
                                Speed = RunSpeed;
                            }

                        }
                        else
                        {
                            // The counter has already been incremented, so an out-of-range target
                            // is only dropped on the third, fourth or fifth tick of a five-tick
                            // window; on the first two ticks the guard just holds the target.
                            if (ResetTargetTimer >= 3)
                            {
                                CritterEscape.TrackEvent("Total Enemy Deaggros", true);
                                CritterEscape.TrackEvent("Total Welk Guard Deaggros", true);

                                ActionDelay(2.5f);
                                animation.Play("confused");
                                DropTarget();

                                PlayDeaggroClip();
                            }
                        }
                    }
                    else
                    {
                        // Stealth mode makes the guard lose its target at once, whatever the
                        // distance or tick count, and this path also counts toward the
                        // pickup-escape achievement.
                        GameObject confused = (GameObject)GameObject.Instantiate(pConfused, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity);
                        confused.transform.parent = CachedTransform;

                        ActionDelay(2.5f);
                        animation.Play("confused");
                        DropTarget();

                        PlayDeaggroClip();

                        CritterEscape.TrackEvent("Total Enemy Deaggros", true);
                        CritterEscape.TrackEvent("Total Welk Guard Deaggros", true);

                        AchievementsManager.CheckForAchievement("EscapeAlertedGuardByPickup", ++CritterEscape.EscapeAlertedGuardByPickup);
                    }
                }
                else
                {
                    // The scan branch runs when there is no target or the five-tick window has run
                    // out, and it starts a fresh window.
                    ResetTargetTimer = 0;

                    float viewDistance = ViewDistance;
                    if (CritterEscape.Alarmed)
                    {
                        // Stealth is checked after the alarm, so stealth wins and the search
                        // radius becomes 0 even while alarmed.
                        viewDistance += 1000f;
                    }
                    if (CritterEscape.Player.StealthMode)
                    {
                        viewDistance = 0f;
                    }

                    REUnit nearestEnemy = GetNearestUnit("Team1", viewDistance);
                    CECharacter candidate = null;
                    if (nearestEnemy != null)
                    {
                        candidate = nearestEnemy.gameObject.GetComponent<CECharacter>();
                    }

                    bool sighted = false;
                    if (candidate != null)
                    {
                        // A unit counts as sighted if it is in the field of view or the alarm is
                        // on. A player in HulkMode is also sighted outside the field of view when
                        // no wall blocks it and it lies within plain ViewDistance, without the 1.4
                        // factor used during pursuit.
                        if (ObjectInFieldOfView(candidate.CachedTransform) || CritterEscape.Alarmed)
                        {
                            sighted = true;
                        }
                        else if (candidate.gameObject == CritterEscape.Player.gameObject)
                        {
                            if (CritterEscape.Player.HulkMode && !BlockedByWall(candidate.CachedTransform))
                            {
                                distance = (CachedTransform.position - candidate.CachedTransform.position).sqrMagnitude;
                                if (distance < ViewDistance * ViewDistance)
                                {
                                    sighted = true;
                                }
                            }
                        }

                        if (sighted == true)
                        {
                            if (!CritterEscape.Alarmed)
                            {
                                // The Ninja hat adds a delay before the guard takes a target.
                                // Suspecting runs 0, 1, 2, 3 over successive sighted ticks, with
                                // the confused reaction only at 0. On the fourth sighting it
                                // returns to 0, and the target is taken in that same tick.
                                if (CritterEscape.ActiveHat == "Ninja")
                                {
                                    if (Suspecting < 3)
                                    {
                                        if (Suspecting == 0)
                                        {
                                            ActionDelay(0.5f);

                                            animation.Play("confused");

                                            PlayDeaggroClip();

                                            GameObject alerted = (GameObject)GameObject.Instantiate(pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity);
                                            alerted.transform.parent = CachedTransform;
                                        }
                                        
                                        Suspecting++;
                                    }
                                    else
                                    {
                                        Suspecting = 0;
                                    }
                                }
                                else
                                {
                                    Suspecting = 0;
                                }
                            }
                            else
                            {
                                Suspecting = 0;
                            }

                            // A nonzero Suspecting value means the guard is still wary, so it does
                            // not take the target yet.
                            if (Suspecting == 0)
                            {
                                // Alert feedback plays only when the guard switches to a
                                // different, living unit, so seeing the same unit again on a later
                                // scan does not repeat it.
                                if ((candidate != LastTarget) && (!candidate.HasDied))
                                {
                                    if (LastTarget != null)
                                    {
                                        if (LastTarget.Assailants.Contains(me))
                                        {
                                            LastTarget.Assailants.Remove(me);
                                        }
                                    }

                                    if (!CritterEscape.Player.DisguiseMode)
                                    {
                                        // AlertReady makes the alert sound play once until
                                        // DropTarget sets it again. No sound plays while the alarm
                                        // is already raised.
                                        if ((!CritterEscape.Alarmed) && AlertReady)
                                        {
                                            CritterEscape.PlaySound(sAlerted, Vector3.zero);
                                            AlertReady = false;
                                        }

                                        GameObject alerted = (GameObject)GameObject.Instantiate(pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity);
                                        alerted.transform.parent = CachedTransform;
                                    }
                                }

                                // TimesSeenByEnemies goes up at most once per guard, and never
                                // while the player is disguised, because HasSeenPlayer stays false
                                // then.
                                if (!HasSeenPlayer)
                                {
                                    if (!CritterEscape.Player.DisguiseMode)
                                    {
                                        HasSeenPlayer = true;
                                        CritterEscape.TimesSeenByEnemies++;
                                    }
                                }

                                Target = candidate;
                                // The Contains check keeps this guard listed at most once in the
                                // target's Assailants.
                                if (!Target.Assailants.Contains(me))
                                {
                                    Target.Assailants.Add(me);
                                }

                                LastTarget = candidate;
                                // AlwaysPathfind is turned off while hunting a target and back on
                                // when the guard returns to roaming.
                                AlwaysPathfind = false;
                            }
                        }
                        else
                        {
                            // Nobody new was sighted, but an existing target is kept, so the guard
                            // does not fall into roaming this tick.
                            if (Target != null)
                            {
                                sighted = true;
                            }
                        }
                    }

                    if (!sighted)
                    {
                        if (IsIdle)
                        {
                            IdleCounter++;
                            // DestinationInLineOfSight is set only after more than five
                            // consecutive unsighted idle ticks; any non-idle tick resets the
                            // count.
                            if (IdleCounter > 5)
                            {
                                DestinationInLineOfSight = true;
                            }
                        }
                        else
                        {
                            IdleCounter = 0;
                        }

                        Random.seed++;
                        // The integer overload of Random.Range excludes its upper bound, so rand
                        // runs from 1 to 79 and a flavor clip is attempted on about 1 in 79
                        // unsighted ticks.
                        int rand = Random.Range(1, 80);

                        if (rand == 50)
                        {
                            PlayFlavorClip();
                        }

                        AlwaysPathfind = true;
                        Speed = WalkSpeed;

                        // The guard keeps heading for its current waypoint and advances to the
                        // next one only once it has arrived.
                        if (!AtDestination)
                        {
                            RoamToCurrentWaypoint();
                        }
                        else
                        {
                             RoamToNextWaypoint();
                        }
                    }
                }
            }
     }

     public void DropTarget()
     {
        // This local copy of the component hides the cached field of the same name; both are used
        // only to find this guard in the Assailants list.
        CECharacter me = GetComponent<CECharacter>();
        if (Target != null)
        {
            if (Target.Assailants.Contains(me))
            {
                Target.Assailants.Remove(me);
            }
        }

        // Clearing LastTarget too means the next time any unit is taken as a target, the alert
        // sound and effect play again.
        Target = null;
        LastTarget = null;
        AlertReady = true;
     }

     public void PerformAttack(CECharacter target)
     {
         if (!target.HasDied)
         {
             StartCoroutine(AttackRoutine(target));
         }
     }

     IEnumerator AttackRoutine(CECharacter target)
     {
         // The state is checked when the coroutine starts. The kill or catch below happens at
         // once, and only the hit effect waits 0.3 seconds.
         if ((!Stunned) && (!HasDied))
         {
             ActionDelay(3);
             animation.Play("melee_attack1");

             if (target != null)
             {
                 // The player is caught rather than killed, while any other target dies outright.
                 // Each outcome has its own counters and achievement.
                 if (target.gameObject == CritterEscape.Player.gameObject)
                 {

                     CritterEscape.TrackEvent("Total Times Defeated", true);
                     CritterEscape.TrackEvent("Total Times Defeated by Welk Guard", true);

                     AchievementsManager.CheckForAchievement("KOdByWelkGuard", ++CritterEscape.KOdByWelkGuard);

                     CritterEscape.Player.SetCaught(CachedTransform);
                 }
                 else
                 {
                     CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
                     CritterEscape.TrackEvent("Total Caged Critters Defeated by Welk Guard", true);

                     AchievementsManager.CheckForAchievement("CrittersSacrificed", ++CritterEscape.CrittersSacrificed);

                     target.Die();
                 }
             }

             yield return new WaitForSeconds(0.3f);

             GameObject fx = (GameObject)GameObject.Instantiate(pAttack, target.CachedTransform.position + Vector3.up * target.CC.center.y, Quaternion.identity);
             fx.transform.parent = target.CachedTransform;
         }

     }

     public void PerformSalute(CECharacter target)
     {
         // The disguise branch of OnAITick calls this on every tick the target stays in range, and
         // Encumbered() is the only extra guard against starting another salute.
         if (!HasDied && !target.HasDied && !Encumbered())
         {
             StartCoroutine(SaluteRoutine(target));
         }
     }
     IEnumerator SaluteRoutine(CECharacter target)
     {
         // Timeline: face the target, salute after 0.2 seconds, then drop the target 1.7 seconds
         // later, about 1.9 seconds in all, inside the 2.5-second action delay.
         ActionDelay(2.5f);
         FacePoint(target.CachedTransform.position);
         yield return new WaitForSeconds(0.2f);

         animation.Play("salute");
         CritterEscape.PlaySound(sSalute, Vector3.zero);
         yield return new WaitForSeconds(1.7f);

         DropTarget();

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

     public override void Die()
     {
         // Unlike Burn and Melt, this death path changes no counters or achievements; it only
         // hides the shadow, plays the knockdown and removes the object after 2 seconds.
         Shadow.enabled = false;
         CurrentAnimationState = AnimationStates.ACTION;
         HasDied = true;
         animation.Play("knockdown");
         Destroy(gameObject, 2);
     }

     public override void Burn()
     {
         // The HasDied check after the base call means a guard that is already down is not counted
         // twice, and it blocks the rampage knock-out from counting it again.
         base.Burn();
         if (!HasDied)
         {
             AchievementsManager.CheckForAchievement("WelkGuardsKOd", ++CritterEscape.WelkGuardsKOd);
             CurrentAnimationState = AnimationStates.ACTION;
             CritterEscape.EnemiesDefeated++;
             HasDied = true;
             Speed = 0;
             animation.Play("burned");
             CritterEscape.PlaySound(sBurned, Vector3.zero, 0.7f);
             Destroy(gameObject, 1.5f);
         }
     }

     public override void Melt()
     {
         base.Melt();
         if (!HasDied)
         {
             AchievementsManager.CheckForAchievement("WelkGuardsKOd", ++CritterEscape.WelkGuardsKOd);
             CurrentAnimationState = AnimationStates.ACTION;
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
         // The loop ends once the guard is down. When the player is missing or 40 or more units
         // away (1600 squared), it only yields one frame per pass.
         while(!HasDied)
         {
             if (CritterEscape.Player != null)
             {
                 float distance = (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude;

                 if (distance < 1600)
                 {
                     // The step interval is 0.225 seconds scaled by RunSpeed over Speed. Running
                     // gives 0.225 seconds, and moving at half RunSpeed gives 0.45 seconds.
                     float stepDelayScale = RunSpeed / Speed;

                     if ((!IsIdle) && CritterEscape.GameplayActive)
                     {
                         // 0.000625 is 1/1600. Volume falls from 0.5 at distance 0 to 0 at about
                         // 28 units (800 squared) and is clamped there.
                         float volume = 1f - (distance * 0.000625f) - 0.5f;
                         if (volume < 0)
                         {
                             volume = 0;
                         }
                         CritterEscape.PlaySound(GetRandomFootStep(), Vector3.zero, volume);
                     }

                     yield return new WaitForSeconds(0.225f * stepDelayScale);
                 }
             }

             yield return null;
         }
     }

     AudioClip GetRandomFootStep()
     {
         // The seed is bumped before each draw. Range(1, 5) gives 1 to 4, so each of the four
         // footstep clips has the same chance.
         Random.seed++;
         int rand = Random.Range(1, 5);

         switch (rand)
         {
             case (1):
                 {
                     return sFootstep1;
                 }
             case (2):
                 {
                     return sFootstep2;
                 }
             case (3):
                 {
                     return sFootstep3;
                 }
             default:
                 {
                     return sFootstep4;
                 }
         }
     }

     void PlayFlavorClip()
     {
         if (CanPlayFlavorClip)
         {
             Random.seed++;
             // Range(1, 8) gives 1 to 7, so the default case plays the seventh clip. Volume is 1
             // minus the squared distance over 1600; for example, 20 units away (400 squared)
             // gives 0.75.
             int rand = Random.Range(1, 8);

             switch (rand)
             {
                 case (1):
                     {
                         CritterEscape.PlaySound(sFlavor1, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
                 case (2):
                     {
                         CritterEscape.PlaySound(sFlavor2, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
                 case (3):
                     {
                         CritterEscape.PlaySound(sFlavor3, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
                 case (4):
                     {
                         CritterEscape.PlaySound(sFlavor4, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
                 case (5):
                     {
                         CritterEscape.PlaySound(sFlavor5, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
                 case (6):
                     {
                         CritterEscape.PlaySound(sFlavor6, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
                 default:
                     {
                         CritterEscape.PlaySound(sFlavor7, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
             }

             // Each played clip restarts the shared cooldown, so the next flavor or deaggro clip
             // waits another 3 to 7 seconds.
             StartCoroutine(FlavorClipDelay());
         }
     }

     void PlayDeaggroClip()
     {
         // This shares CanPlayFlavorClip with PlayFlavorClip, so a deaggro line during cooldown is
         // skipped silently rather than queued.
         if (CanPlayFlavorClip)
         {
             Random.seed++;
             // Range(1, 4) gives 1 to 3, so each deaggro clip has the same chance, at the same
             // distance-based volume as flavor clips.
             int rand = Random.Range(1, 4);

             switch (rand)
             {
                 case (1):
                     {
                         CritterEscape.PlaySound(sDeaggro1, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
                 case (2):
                     {
                         CritterEscape.PlaySound(sDeaggro2, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
                 default:
                     {
                         CritterEscape.PlaySound(sDeaggro3, Vector3.zero, 1f - ((CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude * 0.000625f));
                         break;
                     }
             }

             StartCoroutine(FlavorClipDelay());
         }
     }

     IEnumerator FlavorClipDelay()
     {
         CanPlayFlavorClip = false;
         Random.seed++;
         // Both bounds are ints, so the wait is a whole number of seconds from 3 to 7.
         yield return new WaitForSeconds(Random.Range(3, 8));
         CanPlayFlavorClip = true;
     }

    public AudioClip sSink;
    public AudioClip sBurned;
    public AudioClip sSalute;
    public AudioClip sGassed;
    public AudioClip sFootstep1;
    public AudioClip sFootstep2;
    public AudioClip sFootstep3;
    public AudioClip sFootstep4;
    public AudioClip sFlavor1;
    public AudioClip sFlavor2;
    public AudioClip sFlavor3;
    public AudioClip sFlavor4;
    public AudioClip sFlavor5;
    public AudioClip sFlavor6;
    public AudioClip sFlavor7;
    public AudioClip sDeaggro1;
    public AudioClip sDeaggro2;
    public AudioClip sDeaggro3;

    [HideInInspector]
    public CECharacter Target;
    [HideInInspector]
    public CECharacter LastTarget;

    /// <summary>
    /// False after an alert sound has played, and set back to true by DropTarget.
    /// </summary>
    private bool AlertReady;
    private int ResetTargetTimer;
    /// <summary>
    /// Number of consecutive idle ticks with nothing sighted.
    /// </summary>
    private int IdleCounter;
    private CECharacter me;
    /// <summary>
    /// Ninja-hat suspicion counter, from 0 to 3; zero means the guard is free to take a target.
    /// </summary>
    private int Suspecting;
    private bool CanPlayFlavorClip;

    /// <summary>
    /// Hidden when the guard dies through Die.
    /// </summary>
    public MeshRenderer Shadow;
}
