/*
 * Guard enemy driven by OnAITick. While it holds a Target, it spends up to five ticks chasing,
 * attacking, saluting or dropping it. After that it falls back to a search that picks the nearest
 * Team1 unit in range and decides whether to aggro on it; with nothing to aggro on, it walks its
 * waypoints. Each target's Assailants list mirrors who is hunting it, and DropTarget and
 * retargeting keep that list in step. Attacks and salutes run as coroutines behind ActionDelay,
 * while another coroutine plays distance-scaled footsteps until the guard dies.
 */
using UnityEngine;
using System.Collections;

public class NPC_Guardamaton : CEEnemy
{
    [HideInInspector]public CECharacter Target;
    [HideInInspector]public CECharacter LastTarget;

    /// <summary>
    /// Lets the alert sound play once per acquired target; initialization and DropTarget set it
    /// back to true.
    /// </summary>
    bool AlertReady;

    public AudioClip        sSalute;
    public GameObject       pDeath;
    public AudioClip        sFootstep1;
    public AudioClip        sFootstep2;
    public AudioClip        sFootstep3;
    public AudioClip        sFootstep4;

    /// <summary>
    /// Counts AI ticks spent in the pursuit branch. At 5 the tick falls through to the search
    /// branch, which zeroes it and picks a target again.
    /// </summary>
    int ResetTargetTimer; // Because Playmaker can't run these at the right time.
    /// <summary>
    /// Counts consecutive ticks spent idle with no aggro; once it passes 5 it forces
    /// DestinationInLineOfSight.
    /// </summary>
    int IdleCounter; // Used to turn on having the guardamaton drop his target.
    /// <summary>
    /// Counts suspicion ticks while the Ninja hat is worn. The target is only taken once it reaches
    /// 3, and it is zeroed only when a target is taken.
    /// </summary>
    int Suspecting;
    
    /// <summary>
    /// This guard's own CECharacter, the entry added to and removed from a target's Assailants
    /// list.
    /// </summary>
    CECharacter me;



	public NPC_Guardamaton() { }

    public override void OnInitialized()
    {
        base.OnInitialized();

        ObeysAnimationStates = true;
        SetFaction( "Team2" );
        ActivateAI( 0.25f );
        RoamToCurrentWaypoint();
        me = GetComponent<CECharacter>();
        AlertReady = true;
        animation.Play( "combat_idle" );
        ResetTargetTimer = 0;

        // Counted once per spawned guard; the death paths raise EnemiesDefeated instead.
        CritterEscape.TotalEnemies++;

        StartCoroutine( FootstepsRoutine() );
    }



    public override void OnWaypointReached()
    {
        base.OnWaypointReached();
    }

    public override void OnDestinationReached()
    {
        base.OnDestinationReached();
        if( Target == null ) { RoamToNextWaypoint(); } // Hacky way to get the roaming idle guardamatons to go between a couple waypoints.
    }



    public override void OnAITick()
    {
        base.OnAITick();

        if( CritterEscape.GameplayActive && !HasDied )
        {
            // Squared distance avoids a square root; the same variable is reused below for the
            // distance to Target and to the candidate.
            float sqrDistanceToPlayer = ( CachedTransform.position - CritterEscape.Player.CachedTransform.position ).sqrMagnitude;

            // Deal with attacking the player who has hulk powerup if within attack range.
            if(( CritterEscape.Player.HulkMode || CritterEscape.Player.MightyMuckActive ) && sqrDistanceToPlayer <= CritterEscape.Player.AttackRange && !HasDied )
            {
                // Reached when a hulk or MightyMuck player is within AttackRange. That range is
                // compared with a squared distance, so a value of 9 reaches 3 units. The guard
                // dies on the spot and the tick returns before any targeting.
                CurrentAnimationState = AnimationStates.ACTION;
                GameObject fx = (GameObject)Instantiate( pDeath, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity );
                fx.transform.parent = CachedTransform;
                CritterEscape.PlaySound( sDeath, Vector3.zero );
                CritterEscape.EnemiesDefeated++;
                CritterEscape.Player.HulkAttack( CachedTransform );
                HasDied = true;
                animation.Play( "death" );
                CritterEscape.TrackEvent( "Total Enemies Defeated", true );
                CritterEscape.TrackEvent( "Total Enemies Defeated by Rampage", true );
                AchievementsManager.CheckForAchievement( "GuardamatonsKOd", CritterEscape.GuardamatonsKOd += 1 );
                Destroy( gameObject, 2f );
                return;
            }

            // Deal with guardamaton attacking the specific target which is a child of the guardamaton.
            if( Target != null && ResetTargetTimer < 5 )
            {
                // Ticks one to five with a target run here. On the sixth, the search branch runs
                // instead, which may pick the same unit again or keep the current one.
                ResetTargetTimer++;
                if( CritterEscape.Player.StealthMode == false )
                {
                    sqrDistanceToPlayer = ( CachedTransform.position - Target.CachedTransform.position ).sqrMagnitude;
                    // The target still counts as seen within ViewDistance times the square root of
                    // 1.4 × EnemyViewMod. For example, ViewDistance 10 and a mod of 1 give a
                    // squared limit of 140, about 11.8 units. An alarm makes any distance count.
                    if( sqrDistanceToPlayer < ViewDistance * ViewDistance * 1.4f * CritterEscape.EnemyViewMod || CritterEscape.Alarmed )
                    {
                        if( CritterEscape.Player.DisguiseMode )
                        {
                            PerformSalute( Target );
                            Speed = WalkSpeed;
                        }
                        else if( sqrDistanceToPlayer <= 25f )
                        {
                            // Reached within 5 units (25 squared). A dead target is dropped, and a
                            // player in hulk mode is not attacked here.
                            if( Target.HasDied == false )
                            {
                                if( Target.gameObject != CritterEscape.Player.gameObject || CritterEscape.Player.HulkMode == false )
                                {
                                    PerformAttack( Target );
                                }
                            }
                            else { DropTarget(); }
                        }
                        else
                        {
                            // Out of striking range but still seen: chase at run speed toward
                            // where the target is now.
                            SetDestination( Target.CachedTransform.position );
                            Speed = RunSpeed;
                        }
                    }
                    else
                    {
                        // Out of sight, the target is dropped only once the timer reaches 3, so a
                        // fresh pursuit keeps its target for the first two ticks.
                        if(ResetTargetTimer >= 3 )
                        {
                            CritterEscape.TrackEvent( "Total Enemy Deaggros", true );
                            CritterEscape.TrackEvent( "Total Guardamaton Deaggros", true );
                            DropTarget();
                        }
                    }
                }
                else
                {
                    // Let him see you glitch out!
                    GameObject fx = (GameObject)Instantiate( pConfused, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity );
                    fx.transform.parent = CachedTransform;

                    // Stealth ends a pursuit at once, whatever the timer says: the guard stands
                    // confused for 1.5 s and forgets the target.
                    ActionDelay( 1.5f );
                    animation.Play( "confused" );
                    DropTarget();

                    CritterEscape.TrackEvent( "Total Enemy Deaggros", true );
                    CritterEscape.TrackEvent( "Total Guardamaton Deaggros", true );
                }
            }
            else
            {
                ResetTargetTimer = 0;
                float viewDistance = ViewDistance;
                // An alarm widens the search by 1000 units, but stealth then sets it to zero, so
                // stealth wins when both apply.
                if( CritterEscape.Alarmed ) { viewDistance += 1000f; }
                if( CritterEscape.Player.StealthMode ) { viewDistance = 0; }
                // The code below treats the candidate as possibly the player or a critter, since
                // both answer to Team1.
                REUnit TargetUnit = GetNearestUnit( "Team1", viewDistance );
                CECharacter candidate = null;
                if( TargetUnit != null ) { candidate = TargetUnit.gameObject.GetComponent<CECharacter>(); }
                bool aggro = false;

                if( candidate != null )
                {
                    // Any candidate in the field of view, or any candidate during an alarm,
                    // triggers aggro. Outside the view cone, only a hulk-mode player is noticed,
                    // and only with no wall between and within plain ViewDistance.
                    if( ObjectInFieldOfView( candidate.CachedTransform ) || CritterEscape.Alarmed ) { aggro = true; }
                    else if( candidate.gameObject == CritterEscape.Player.gameObject )
                    {
                        if( CritterEscape.Player.HulkMode && BlockedByWall( candidate.CachedTransform )==false )
                        {
                            sqrDistanceToPlayer = ( CachedTransform.position - candidate.CachedTransform.position ).sqrMagnitude;
                            if( sqrDistanceToPlayer < ViewDistance * ViewDistance ) { aggro = true; }
                        }
                    }


                    if( aggro == true )
                    {
                        // With the Ninja hat and no alarm, the first three aggro ticks only raise
                        // suspicion and the fourth takes the target. Only the first of those ticks
                        // plays the confused pause and the alert effect.
                        if( CritterEscape.Alarmed == false && CritterEscape.ActiveHat == "Ninja" && Suspecting < 3 )
                        {
                            if( Suspecting == 0 ) // Just trigger this when the suspecting counter hits 0.
                            {
                                ActionDelay( 0.5f );
                                animation.Play( "confused" );
                                GameObject fx = (GameObject)Instantiate( pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity );
                                fx.transform.parent = CachedTransform;
                            }

                            Suspecting++;
                        }
                        else
                        {
                            Suspecting = 0;
                            // A new, living candidate takes this guard out of the previous
                            // target's Assailants list. Unless the player is disguised, the guard
                            // shows the alert effect, and it plays the alert sound once per
                            // acquisition while no alarm is on.
                            if( candidate != LastTarget )
                            {
                                if( candidate.HasDied == false )
                                {
                                    if( LastTarget != null && LastTarget.Assailants.Contains( me ) ) { LastTarget.Assailants.Remove( me ); }
                                    if( !CritterEscape.Player.DisguiseMode )
                                    {
                                        if( CritterEscape.Alarmed == false && AlertReady == true )
                                        {
                                            CritterEscape.PlaySound( sAlerted, Vector3.zero );
                                            AlertReady = false;
                                        }

                                        GameObject fx = (GameObject)Instantiate( pAlerted, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity );
                                        fx.transform.parent = CachedTransform;

                                    }
                                }
                            }

                            // Statistics for pissing off guardamatons.
                            if( HasSeenPlayer == false && !CritterEscape.Player.DisguiseMode )
                            {
                                // Counted once per guard, on its first acquisition of a candidate
                                // while the player isn't disguised.
                                HasSeenPlayer = true;
                                CritterEscape.TimesSeenByEnemies++;
                            }

                            Target = candidate;
                            
                            // The Contains check keeps one entry per guard in the target's
                            // Assailants list, which critters use to choose their scared run.
                            if( Target.Assailants.Contains( me ) == false ) { Target.Assailants.Add( me ); }
                            LastTarget = candidate;
                            // Pursuit turns AlwaysPathfind off; roaming below turns it back on.
                            AlwaysPathfind = false;
                        }
                    }
                    else
                    {
                        // Target can only be set here when the five-tick timer ran out, so a
                        // current target that isn't seen again is kept and roaming is skipped.
                        if( Target != null ) { aggro = true; } // End of a pursuit doesn't mean one can't start one again, so long as they kept track of seeing you.
                    }
                }

                // With no aggro, including when there is no candidate at all, the guard walks its
                // patrol. It heads for its current waypoint, or moves on to the next once there,
                // and any Target is left as it is.
                if( aggro == false )
                {
                    if( IsIdle == true )
                    {
                        IdleCounter++;
                        // After more than five idle ticks in a row, that is on the sixth,
                        // DestinationInLineOfSight is forced true; any tick that isn't idle resets
                        // the count.
                        if( IdleCounter > 5 ) { DestinationInLineOfSight = true; }
                    }
                    else
                    {
                        IdleCounter = 0;
                    }
                    AlwaysPathfind = true;
                    Speed = WalkSpeed;
                    if( AtDestination == false ) { RoamToCurrentWaypoint(); }
                    else { RoamToNextWaypoint(); }
                }
            }
        }
    }



    public void DropTarget()
    {
        // This local me shadows the field and fetches the same component again.
        CECharacter    me = GetComponent<CECharacter>();
        // Removes only this guard's entry, then clears both target fields and re-arms the alert
        // sound for the next acquisition.
        if( Target != null && Target.Assailants.Contains( me ) ) { Target.Assailants.Remove( me ); }
        Target = null;
        LastTarget = null;
        AlertReady = true;
    }



    public void PerformAttack( CECharacter target )
    {
        // Each call starts its own coroutine, and only when the target is alive at the time of the
        // call.
        if( !target.HasDied ) { StartCoroutine( AttackRoutine( target ) ); }
    }



    IEnumerator AttackRoutine( CECharacter target )
    {
        if( !Stunned && HasDied == false )
        {
            // ActionDelay reserves 3 s for the swing, and the hit lands 0.3 s in. Stun, death and
            // whether the target still exists are checked again after the wait, since any of them
            // may have changed.
            ActionDelay( 3.0f );
            animation.Play( "melee_attack1" );
            CECharacter tempTarget = target;
            yield return new WaitForSeconds( 0.3f );
            if( !Stunned && HasDied == false )
            {
                if( tempTarget != null )
                {
                    // The player is splattered instead of having Die called; any other target has
                    // Die called on it.
                    if( tempTarget.gameObject == CritterEscape.Player.gameObject )
                    {
                        CritterEscape.TrackEvent( "Total Times Defeated", true );
                        CritterEscape.TrackEvent( "Total Times Defeated by Guardamaton", true );
                        CritterEscape.Player.SetSplattered();
                        AchievementsManager.CheckForAchievement( "KOdByGuardamaton", CritterEscape.KOdByGuardamaton += 1 );
                    }
                    else
                    {
                        CritterEscape.TrackEvent( "Total Caged Critters Defeated", true );
                        CritterEscape.TrackEvent( "Total Caged Critters Defeated by Guardamaton", true );
                        AchievementsManager.CheckForAchievement( "CrittersSacrificed", CritterEscape.CrittersSacrificed += 1 );
                        tempTarget.Die();
                    }

                    // The hit effect is parented to the target so it follows it, raised by the
                    // target controller's centre height.
                    GameObject fx = (GameObject)Instantiate( pAttack, tempTarget.CachedTransform.position + Vector3.up * tempTarget.CC.center.y, Quaternion.identity );
                    fx.transform.parent = tempTarget.CachedTransform;
                }
            }
        }
    }



    public void PerformSalute( CECharacter target )
    {
        if( HasDied == false && target.HasDied == false && Encumbered() == false )
        {
            StartCoroutine( SaluteRoutine( target ) );
        }
    }



    IEnumerator SaluteRoutine( CECharacter target )
    {
        // Sequence: a 2.5 s action delay, turn to face the target, salute with sound after 0.2 s,
        // then drop the target 1.7 s later. That is 1.9 s in all, inside the delay.
        ActionDelay( 2.5f );
        FacePoint( target.CachedTransform.position );
        yield return new WaitForSeconds( 0.2f );
        animation.Play( "salute" );
        CritterEscape.PlaySound( sSalute, Vector3.zero );
        yield return new WaitForSeconds( 1.7f );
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

    public override void Melt()
    {
        // Counts the kill for the achievement and EnemiesDefeated once, guarded by HasDied. It
        // then plays the death animation and effect and removes the guard after 1.5 s.
        base.Melt();

        if( !HasDied )
        {
            AchievementsManager.CheckForAchievement( "GuardamatonsKOd", CritterEscape.GuardamatonsKOd += 1 );
            CurrentAnimationState = AnimationStates.ACTION;
            CritterEscape.EnemiesDefeated++;
            HasDied = true;
            Speed = 0f;
            animation.Play( "death" );

           
            GameObject fx = (GameObject)Instantiate( pDeath, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity );
            fx.transform.parent = CachedTransform;

            CritterEscape.PlaySound( sDeath, Vector3.zero );
            Destroy( gameObject, 1.5f );
        }
    }

    public override void Slice()
    {
        // Same steps as Melt.
        base.Slice();
        
        if( !HasDied )
        {
            AchievementsManager.CheckForAchievement( "GuardamatonsKOd", CritterEscape.GuardamatonsKOd += 1 );
            CurrentAnimationState = AnimationStates.ACTION;
            CritterEscape.EnemiesDefeated++;
            HasDied = true;
            Speed = 0f;
            animation.Play( "death" );


            GameObject fx = (GameObject)Instantiate( pDeath, CachedTransform.position + Vector3.up * CC.center.y * 2, Quaternion.identity );
            fx.transform.parent = CachedTransform;

            CritterEscape.PlaySound( sDeath, Vector3.zero );
            Destroy( gameObject, 1.5f );
        }
    }


    IEnumerator FootstepsRoutine()
    {
        float timeDelay = 0.4f;
        float runningDelay;
        float distance;

        // Runs until the guard dies. The trailing yield null stops the loop from spinning within
        // one frame when the player is missing or out of earshot.
        while( !HasDied )
        {
            if( CritterEscape.Player != null )
            {
                distance = ( CachedTransform.position - CritterEscape.Player.CachedTransform.position ).sqrMagnitude;
                // Steps are only heard within 40 units (1600 squared).
                if( distance < 1600f )
                {


            
                    // The step interval scales with RunSpeed / Speed. For example, RunSpeed 6 at
                    // Speed 3 gives 2, so steps come every 0.8 s instead of 0.4 s at full run.
                    runningDelay = RunSpeed / Speed;
                    if( IsIdle == false && CritterEscape.GameplayActive == true )
                    {
                        // Volume falls in a straight line from 0.5 at the guard to 0 at a squared
                        // distance of 800, about 28 units, and is held at 0 beyond that. A squared
                        // distance of 400 (20 units) gives 0.25.
                        float damping = ( 1f - ( distance / 1600f ) ) - 0.5f;
                        if( damping < 0f ) { damping = 0f; }
                        CritterEscape.PlaySound( GetRandomFootStep(), Vector3.zero, damping );
                    }
                    // The wait still runs while idle or when gameplay is off, so the step rhythm
                    // carries on without sound.
                    yield return new WaitForSeconds( timeDelay * runningDelay );
                }
            }

            yield return null;
        }
    }

    AudioClip GetRandomFootStep()
    {
        Random.seed++;
        // Integer Random.Range excludes its upper bound, so step is 1 to 4 and the default branch
        // returns the fourth clip.
        int step = Random.Range( 1, 5 );

        switch( step )
        {
            case 1: return sFootstep1;
            case 2: return sFootstep2;
            case 3: return sFootstep3;
            default: return sFootstep4;
        }
    }
}
