using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Patrolling guard. Each AI tick runs these checks in order, and the first that applies ends the
/// tick: a knockout by a rampaging player, gassing, then an existing target (salute, attack, chase
/// or give up) and finally scanning for a new target or wandering. Target, LastTarget and the
/// target's Assailants list must be kept in step. DropTarget is the single place that clears all
/// three.
/// </summary>
public class NPC_WelkGuard : CEEnemy {
	#region PUBLIC MEMBERS
	/// <summary>
	/// The object that this entity is currently targeting
	/// </summary>
	[HideInInspector]
	public CECharacter Target;
	/// <summary>
	/// The object that this entity had previously targeted
	/// </summary>
	[HideInInspector]
	public CECharacter LastTarget;
	/// <summary>
	/// The sound effect that plays when this enemy is melted
	/// </summary>
	public AudioClip sSink;
	/// <summary>
	/// The sound effect that plays when this enemy is burned
	/// </summary>
	public AudioClip sBurned;
	/// <summary>
	/// The sound effect that plays when this enemy salutes the player
	/// </summary>
	public AudioClip sSalute;
	/// <summary>
	/// The sound effect that plays when this enemy is hit with player gaseous form
	/// </summary>
	public AudioClip sGassed;
	/// <summary>
	/// The footstep sound effect #1
	/// </summary>
	public AudioClip sFootstep1;
	/// <summary>
	/// The footstep sound effect #2
	/// </summary>
	public AudioClip sFootstep2;
	/// <summary>
	/// The footstep sound effect #3
	/// </summary>
	public AudioClip sFootstep3;
	/// <summary>
	/// The footstep sound effect #4
	/// </summary>
	public AudioClip sFootstep4;
	/// <summary>
	/// The flavor sound clip #1
	/// </summary>
	public AudioClip sFlavor1;
	/// <summary>
	/// The flavor sound clip #2
	/// </summary>
	public AudioClip sFlavor2;
	/// <summary>
	/// The flavor sound clip #3
	/// </summary>
	public AudioClip sFlavor3;
	/// <summary>
	/// The flavor sound clip #4
	/// </summary>
	public AudioClip sFlavor4;
	/// <summary>
	/// The flavor sound clip #5
	/// </summary>
	public AudioClip sFlavor5;
	/// <summary>
	/// The flavor sound clip #6
	/// </summary>
	public AudioClip sFlavor6;
	/// <summary>
	/// The flavor sound clip #7
	/// </summary>
	public AudioClip sFlavor7;
	/// <summary>
	/// The Deaggro sound clip #1
	/// </summary>
	public AudioClip sDeaggro1;
	/// <summary>
	/// The Deaggro sound clip #2
	/// </summary>
	public AudioClip sDeaggro2;
	/// <summary>
	/// The Deaggro sound clip #3
	/// </summary>
	public AudioClip sDeaggro3;
	/// <summary>
	/// The mesh shadow beneath the entity
	/// </summary>
	public MeshRenderer Shadow; 
	#endregion

	#region PRIVATE MEMBERS
	/// <summary>
	/// Determines whether this entity can play their alert sound
	/// </summary>
	private bool AlertReady;
	/// <summary>
	/// Counts up to reset the target after up to 5 AI cycles
	/// </summary>
	private int ResetTargetTimer;
	/// <summary>
	/// The counter to decide whether to walk or look at the player while idleing
	/// </summary>
	private int IdleCounter;
	/// <summary>
	/// A reference to this enemy entity
	/// </summary>
	private CECharacter me;
	/// <summary>
	/// How many cycles the player has been seen while wearing the Ninja hat
	/// </summary>
	private int Suspecting;
	/// <summary>
	/// Defines whether this entity can play flavor clips at this point
	/// </summary>
	private bool CanPlayFlavorClip;
	#endregion
	#region PUBLIC METHODS
	#region Events
	/// <summary>
	/// Called when this NPC is initially initialized
	/// </summary>
	public override void OnInitialized()
	{
		// Call the base class's method
		base.OnInitialized();

		// Enable animation state obeying for this entity
		ObeysAnimationStates = true;

		// Make sure this entity removes the first index in the path list upon arriving
		// to its current destination
		PathSeeker.removeFirst = true;

		// Define movement speeds
		WalkSpeed = 3.5f;
		// These values overwrite anything set in the inspector, so every guard moves and sees the
		// same way.
		RunSpeed = 10;
		// Chase and sight tests compare squared distances. With 15 here, plain sight is 225
		// squared, so the check holds out to 15 units.
		ViewDistance = 15;
		FieldOfView = 70;

		// Make this entity part of the right team
		SetFaction ( "Team2" );

		// Activate the AI every .25 seconds
		ActivateAI ( .25f );

		// Tell the NPC to start roaming
		RoamToCurrentWaypoint();

		// Play the idling animation
		GetComponent<Animation>().Play ( "combat_idle" );

		// Retrieve the CECharacter component reference
		me = GetComponent<CECharacter>();

		// Mark the alert sound as being ready to play
		AlertReady = true;

		// Reset the target timer
		ResetTargetTimer = 0;

		// Track the fact that a new enemy has been seen
		CritterEscape.TotalEnemies++;

		// Set off the footsteps sound effect coroutine
		StartCoroutine( FootstepsRoutine() );
		// Set off the flavor clip delay coroutine
		StartCoroutine( FlavorClipDelay() );
	}

	/// <summary>
	/// Called when this NPC arrives at the waypoint they are currently set to walk towards
	/// </summary>
	public override void OnWaypointReached()
	{
		// Call the base class's method
		base.OnWaypointReached();
	}

	/// <summary>
	/// Called when this NPC arrives at the destination spot they are currently set to walk towards
	/// </summary>
	public override void OnDestinationReached()
	{
		// Call the base class's method
		base.OnDestinationReached();

		// Check to see if there is no target
		if ( Target == null )
		{
			// Go roam again
			RoamToNextWaypoint();
		}
	}

	/// <summary>
	/// Called everytime this NPC completes their AI cycle.
	/// </summary>
	public override void OnAITick()
	{
		// Call the base class's method
		base.OnAITick();

		// Check to see if the gameplay is currently active
		if ( CritterEscape.GameplayActive && !HasDied )
		{
			// Create a float to hold the squared magnitude between the enemy and the player
			float sqrMagnitude = ( CachedTransform.position -
				CritterEscape.Player.CachedTransform.position ).sqrMagnitude;

			// Check to see if the player is in hulk mode
			if ( CritterEscape.Player.HulkMode || CritterEscape.Player.MightyMuckActive )
			{
				// Check to see if the player is in range for attack
				if ( sqrMagnitude <= CritterEscape.Player.AttackRange &&
					!HasDied )
				{
					// Set the current animation state to ACTION
					CurrentAnimationState = AnimationStates.ACTION;

					// Play the death sound effect
					CritterEscape.PlaySound ( sDeath, Vector3.zero );

					// Track the event
					CritterEscape.EnemiesDefeated++;

					// Tell the player it has destroyed something
					CritterEscape.Player.HulkAttack ( CachedTransform );

					// Mark this entity as dead
					HasDied = true;
					
					// Play the animation
					GetComponent<Animation>().Play ( "knockdown" );

					// Track the event
					CritterEscape.TrackEvent ( "Total Enemies Defeated", true );
					CritterEscape.TrackEvent ( "Total Enemies Defeated by Rampage", true );
					// The pre-increment counts this knockout before the achievement check.
					AchievementsManager.CheckForAchievement ( "WelkGuardsKOd",
						++CritterEscape.WelkGuardsKOd );

					// Destruction is delayed 2 seconds so the knockdown animation can play.
					// HasDied is already true, so later ticks skip this guard.
					Destroy ( gameObject, 2 );

					// Ends the tick here so a guard that was just knocked out does not go on to
					// attack, chase or roam.
					return;
				}
			}

			// A squared distance of 30 is about 5.5 units. The !Stunned test stops the stun and
			// its sound from restarting every tick while the gas persists.
			if ( CritterEscape.Player.GaseousMode && sqrMagnitude <= 30 && !Stunned )
			{
				// Freeze the enemy
				Stun ( 3.0f );

				// Play the gassed effect
				CritterEscape.PlaySound ( sGassed, Vector3.zero );
				
				// Play the Dazed animation
				GetComponent<Animation>().Play ( "dazed" );

				// A stunned guard does nothing else this tick.
				return;
			}

			// A target is followed for at most 5 ticks, about 1.25 seconds at 0.25 s per tick.
			// After that the else branch resets the timer and scans again, so the guard keeps
			// re-choosing the nearest visible unit while in pursuit.
			if ( Target != null && ResetTargetTimer < 5 )
			{
				// Count the timer
				ResetTargetTimer++;

				// Check to see if the player is not in stealth mode
				if ( !CritterEscape.Player.StealthMode )
				{
					// Create a new squared magnitude
					sqrMagnitude = ( CachedTransform.position -
						Target.CachedTransform.position ).sqrMagnitude;

					// Check to see if the target is still within range
					if ( sqrMagnitude < ViewDistance * ViewDistance * 1.4f * CritterEscape.EnemyViewMod ||
						CritterEscape.Alarmed )
					{
						// Check to see that the player is in disguise mde
						if ( CritterEscape.Player.DisguiseMode )
						{
							// Perform the salute
							PerformSalute ( Target );

							// Revert to walk speed
							Speed = WalkSpeed;
						}
						// Check to see that the target distance is close enough
						else if ( sqrMagnitude <= 20 )
						{
							// Check to see if the target is alive
							if ( !Target.HasDied )
							{
								// Check to see that this guard isn't trying to attack the player while they
								// are transformed in the hulk
								if ( Target.gameObject != CritterEscape.Player.gameObject ||
									!CritterEscape.Player.HulkMode )
								{
									// Perform the attack
									PerformAttack ( Target );
								}
							}
							else
							{
								// Drop the target
								DropTarget();
							}
						}
						// Otherwise
						else
						{
							// Keep walking to the target
							SetDestination ( Target.CachedTransform.position );

							// Have the enemy run after the target
							Speed = RunSpeed;
						}
					}
					// Otherwise
					else if ( ResetTargetTimer >= 3 )
					{
						// Track total deaggros
						CritterEscape.TrackEvent ( "Total Enemy Deaggros", true );
						// Giving up only happens once the target has been out of range for at
						// least 3 counted ticks, so a brief step out of range does not drop it.
						CritterEscape.TrackEvent ( "Total Welk Guard Deaggros", true );

						// Sleep the guard for two and a half seconds
						ActionDelay( 2.5f );
						// Play the confused animation
						GetComponent<Animation>().Play ( "confused" );
						// Forget the target
						DropTarget();
						// Play a flavor clip
						PlayDeaggroClip();
					}
				}
				// Otherwise
				else
				{
					// Create the question mark entity
					GameObject question = ( GameObject ) Instantiate( pConfused,
						CachedTransform.position + ( ( Vector3.up * CC.center.y ) * 2 ),
						Quaternion.identity );
					// The question-mark effect is parented so it stays above the guard's head.
					question.transform.parent = CachedTransform;

					// Sleep the guard for two and a half seconds
					ActionDelay( 2.5f );
					// Play the confused animation
					GetComponent<Animation>().Play ( "confused" );
					// Forget the target
					DropTarget();
					// Play the flavor clip
					PlayDeaggroClip();

					// Track total deaggros
					CritterEscape.TrackEvent ( "Total Enemy Deaggros", true );
					// This branch runs when the player enters stealth mode while being targeted.
					// It counts as a deaggro and also feeds the escape achievement.
					CritterEscape.TrackEvent ( "Total Welk Guard Deaggros", true );

					// Set the EscapeAlertedGuardByPickup achievement tracker
					AchievementsManager.CheckForAchievement ( "EscapeAlertedGuardByPickup",
						++CritterEscape.EscapeAlertedGuardByPickup );
				}
			}
			// Otherwise
			else
			{
				// Reset the timer
				ResetTargetTimer = 0;

				// Create a float for the view distance
				float distance = ViewDistance;

				// Extend the view distance when alarmed
				if ( CritterEscape.Alarmed ) { distance += 1000; }
				// Check to see if the player is in stealth mode
				if ( CritterEscape.Player.StealthMode ) { distance = 0; }

				// Attempt to grab the closest team member
				REUnit unit = GetNearestUnit( "Team1", distance );

				// Create a registered entity var to store the entity associated with the
				// registered unit from the GetNearestUnit call
				CECharacter enemyNPC = null;

				// Check to see if a closest unit was found first
				if ( unit != null )
				{
					// Retrieve the component associated with this unit
					enemyNPC = unit.gameObject.GetComponent<CECharacter>();
				}

				// Create a bool to keep track of whether to for sure enter the alert
				// state or to check for walls in front
				bool forceAlert = false;

				// Check to see if the enemy exists
				if ( enemyNPC != null )
				{
					// Check to see if the object is within view
					if ( ObjectInFieldOfView ( enemyNPC.CachedTransform ) ||
						CritterEscape.Alarmed )
					{
						// Raise the alert flag
						forceAlert = true;
					}
					// Check to see if the player is in hulk mode just skulking
					else if ( enemyNPC.gameObject == CritterEscape.Player.gameObject &&
						CritterEscape.Player.HulkMode )
					{
						// Check to see if there is a wall blocking this guard
						if ( !BlockedByWall ( enemyNPC.CachedTransform ) )
						{
							// Recalculate the squared distance to the enemy
							sqrMagnitude = ( CachedTransform.position -
								enemyNPC.CachedTransform.position ).sqrMagnitude;

							// Check to see if the enemy is within distance
							if ( sqrMagnitude < ViewDistance * ViewDistance )
							{
								// Raise the alert flag
								forceAlert = true;
							}
						}
					}

					// Check to see if the enemy is too close still
					if ( forceAlert )
					{
						// Check to see that the game isn't alarmed, the Ninja hat is worn and the
						// suspicion has lasted less than 3 cycles
						if ( !CritterEscape.Alarmed && CritterEscape.ActiveHat == "Ninja" && Suspecting < 3 )
						{
							// Check to see if this is the first roll of the suspecting routine
							if ( Suspecting == 0 )
							{
								// Sleep the guard for half a second
								ActionDelay( 0.5f );

								// Force a confused animation
								GetComponent<Animation>().Play ( "confused" );

								// Play a random deaggro flavor clip
								PlayDeaggroClip();

								// Create the alerted effect
								GameObject alerted = ( GameObject ) Instantiate( pAlerted,
									CachedTransform.position + ( ( Vector3.up * CC.center.y ) * 2 ),
									Quaternion.identity );
								// During the Ninja-hat grace period this reaction happens only on
								// the first tick (Suspecting == 0). Ticks 2 and 3 only count up.
								// Once Suspecting reaches 3, the next sighting is treated as a
								// real alert.
								alerted.transform.parent = CachedTransform;
							}

							// Increase the suspecting flag by 1
							Suspecting++;
						}
						// Otherwise
						else
						{
							// Reset the suspecting flag just in case
							Suspecting = 0;

							// Check to see if the enemy is not the same as the last target
							if ( enemyNPC != LastTarget && !enemyNPC.HasDied )
							{
								// Remove the NPC from the target's list from before
								if ( LastTarget != null && LastTarget.Assailants.Contains ( me ) )
								{
									// Removing this guard from the previous target's list keeps
									// that target from counting it as an attacker while it chases
									// someone else.
									LastTarget.Assailants.Remove ( me );
								}

								// Check to make sure the player isn't in disguise mode
								if ( !CritterEscape.Player.DisguiseMode )
								{
									// Check to see that this NPC can play their alert sound again
									if ( !CritterEscape.Alarmed && AlertReady )
									{
										// Play the sound
										CritterEscape.PlaySound ( sAlerted, Vector3.zero );

										// Mark the NPC as having played it
										AlertReady = false;
									}

									// Create the alerted effect
									GameObject alerted = ( GameObject ) Instantiate( pAlerted,
										CachedTransform.position + ( ( Vector3.up * CC.center.y ) * 2 ),
										Quaternion.identity );
									// The effect and the alert sound appear only when the target
									// changes, so keeping the same target does not repeat them
									// each tick.
									alerted.transform.parent = CachedTransform;
								}
							}

							// Check to see that this guard hasn't seen the player
							if ( !HasSeenPlayer && !CritterEscape.Player.DisguiseMode )
							{
								// Mark the flag
								HasSeenPlayer = true;

								// Count the sighting
								CritterEscape.TimesSeenByEnemies++;
							}

							// Assign the target
							Target = enemyNPC;

							// Register this NPC as one of the target's assailants
							if ( !Target.Assailants.Contains ( me ) )
							{
								// The Contains check keeps the guard listed only once, even though
								// this branch can run on many ticks for the same target.
								Target.Assailants.Add ( me );
							}

							// Remember who the last target was
							LastTarget = enemyNPC;

							// Make sure this NPC stops pathfinding in lieu of attack
							AlwaysPathfind = false;
						}
					}
					// Otherwise
					else if ( Target != null )
					{
						// Continue the confrontation
						forceAlert = true;
					}
				}

				// Check to see that we can just wander around instead of diving on
				// to the target head-on
				if ( !forceAlert)
				{
					// Check to see if this npc is currently idling
					if ( IsIdle )
					{
						// Perform an addition to the IdleCounter
						IdleCounter++;

						// Check to see if reached 5 cycles
						if ( IdleCounter > 5 )
						{
							// Make it look around
							DestinationInLineOfSight = true;
						}
					}
					else
					{
						// Reset the counter
						IdleCounter = 0;
					}

					// Try to play a random flavor clip
					UnityEngine.Random.seed++;
					// The int overload of Range excludes the maximum, so this returns 1 to 79.
					// Matching one value gives a 1 in 79 chance per idle tick, about once every 20
					// seconds at 0.25 s per tick.
					int rand = UnityEngine.Random.Range( 1, 80 );
					if ( rand == 50 )
					{
						// PlayFlavorClip also checks its own cooldown, so a hit here can still
						// stay silent.
						PlayFlavorClip();
					}

					// Make sure the NPC does pathfind while walking around
					AlwaysPathfind = true;
					// Set the walking speed
					Speed = WalkSpeed;

					// Check to see if they made it to their destination
					if ( !AtDestination )
					{
						// Continue walking to the waypoint
						RoamToCurrentWaypoint();
					}
					else
					{
						// Find a new waypoint to head towards
						RoamToNextWaypoint();
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the Target parameter
	/// </summary>
	public void DropTarget()
	{
		// The component is fetched again here so that calls from coroutines, such as after a
		// salute, work the same way.
		CECharacter me = GetComponent<CECharacter>();
		// Removal comes before Target is cleared, because once it is null this guard can no longer
		// be found in the old target's list.
		if ( Target != null && Target.Assailants.Contains ( me ) )
			Target.Assailants.Remove ( me );

		Target = null;
		LastTarget = null;
		// The alert sound can play again the next time this guard acquires a target.
		AlertReady = true;
	}

	/// <summary>
	/// Call this to have this NPC attack a specific enemy
	/// </summary>
	public void PerformAttack( CECharacter target ){
		
		// Check to see if the target hasn't been destroyed
		if ( !target.HasDied )
		{
			// Perform the attack
			StartCoroutine( AttackRoutine( target ) );
		}
	}

	#region Enumerators
	/// <summary>
	/// Called when this NPC is attacking a specific target
	/// </summary>
	private IEnumerator AttackRoutine( CECharacter target ) {

		// Check to see that the enemy isn't stunned
		if ( !Stunned && !HasDied )
		{
			// Sleep the NPC for three seconds
			ActionDelay( 3.0f );

			// Play the attack animation
			GetComponent<Animation>().Play ( "melee_attack1" );

			// Check to see that the target exists
			if ( target != null )
			{
				// Check to see that the target is the player
				if ( target.gameObject == CritterEscape.Player.gameObject )
				{
					// Track the event
					CritterEscape.TrackEvent ( "Total Times Defeated", true );
					CritterEscape.TrackEvent ( "Total Times Defeated by Welk Guard", true );
					// The pre-increment counts this defeat before the achievement check.
					AchievementsManager.CheckForAchievement ( "KOdByWelkGuard",
						++CritterEscape.KOdByWelkGuard );

					// Mark the player as caught by this entity
					CritterEscape.Player.SetCaught ( CachedTransform );
				}
				// Otherwise
				else
				{
					// Track the event
					CritterEscape.TrackEvent ( "Total Caged Critters Defeated", true );
					CritterEscape.TrackEvent ( "Total Caged Critters Defeated by Welk Guard", true );
					AchievementsManager.CheckForAchievement ( "CrittersSacrificed",
						++CritterEscape.CrittersSacrificed );

					// Have the target die
					target.Die();
				}
			}

			// The hit effect is spawned 0.3 seconds after the swing starts, so it lines up with
			// the attack animation.
			yield return new WaitForSeconds( .3f );

			if ( target == null )
				yield break;

			// Create the instance
			GameObject lastingEffect = ( GameObject ) Instantiate( pAttack,
				target.CachedTransform.position +
				( ( Vector3.up * target.CC.center.y ) * 1 ),
				Quaternion.identity );
			// The effect is parented to the target so it follows whatever was hit.
			lastingEffect.transform.parent = target.CachedTransform;
		}
	}

	/// <summary>
	/// Call this to have this NPC play their salute
	/// </summary>
	public void PerformSalute( CECharacter target )
	{
		// Check to see if any objects have been destroyed
		if ( !HasDied && !target.HasDied && !Encumbered() )
		{
			// Perform the salute
			StartCoroutine( SaluteRoutine( target ) );
		}
	}

	/// <summary>
	/// Called when this NPC plays their salute animation
	/// </summary>
	private IEnumerator SaluteRoutine( CECharacter target ) {

		// Sleep the NPC for two and a half seconds
		ActionDelay( 2.5f );

		// Face the salute direction
		FacePoint( target.CachedTransform.position );

		// Sleep a little bit for the NPC to face the salute direction
		yield return new WaitForSeconds( .2f );

		// Play the salute animation
		GetComponent<Animation>().Play ( "salute", PlayMode.StopAll );

		// Play the sound effect
		CritterEscape.PlaySound ( sSalute, Vector3.zero );

		// Wait for the salute to finish
		yield return new WaitForSeconds ( 1.7f );

		// Have the guard forget the target
		DropTarget();
	}
	#endregion
	#endregion

	/// <summary>
	/// Called when this NPC's stat is modified by whatever amount
	/// </summary>
	/// <param name="theStat">The name of the stat that was modified</param>
	/// <param name="byAmount">By what amount that stat was modified by</param>
	public override void OnStatModified( string theStat, float byAmount )
	{
		// Call the base class's method
		base.OnStatModified( theStat, byAmount );
	}

	/// <summary>
	/// Called when this NPC is destroyed
	/// </summary>
	public override void OnDestroyed()
	{
		// Call the base class's method
		base.OnDestroyed();
	}

	/// <summary>
	/// Called when this NPC renders a frame
	/// </summary>
	public override void OnEnterFrame()
	{
		// Call the base class's method
		base.OnEnterFrame();
	}

	/// <summary>
	/// Destroys this entity from Critter Escape
	/// </summary>
	public override void Die()
	{
		// The shadow is hidden at once, while the body stays visible during the 2-second
		// knockdown.
		Shadow.enabled = false;
		CurrentAnimationState = AnimationStates.ACTION;

		// HasDied is set before destruction. This stops the AI tick and footstep loop while the
		// object still exists.
		HasDied = true;
		GetComponent<Animation>().Play ( "knockdown" );

		Destroy ( gameObject, 2 );
	}

	/// <summary>
	/// Called when this enemy is burned
	/// </summary>
	public override void Burn()
	{

		// Call the base class's method
		base.Burn();

		// Check to see if this enemy is alive to destroy
		if ( !HasDied )
		{
			AchievementsManager.CheckForAchievement ( "WelkGuardsKOd",
				++CritterEscape.WelkGuardsKOd );

			// Set the current animation state to ACTION
			CurrentAnimationState = AnimationStates.ACTION;

			// Track the event
			CritterEscape.EnemiesDefeated++;

			// Mark this entity as dead
			HasDied = true;

			// Stop the movement
			Speed = 0;
			
			// Play the animation
			GetComponent<Animation>().Play ( "burned" );

			// Play the burn sound effect
			CritterEscape.PlaySound ( sBurned, Vector3.zero, .7f );

			// 1.5 seconds gives the burn animation time to play before the object is removed.
			Destroy ( gameObject, 1.5f );
		}
	}

	/// <summary>
	/// Called when this enemy is melted
	/// </summary>
	public override void Melt()
	{

		// Call the base class's method
		base.Melt();

		// Check to see if this enemy is alive to destroy
		if ( !HasDied )
		{
			AchievementsManager.CheckForAchievement ( "WelkGuardsKOd",
				++CritterEscape.WelkGuardsKOd );

			// Set the current animation state to ACTION
			CurrentAnimationState = AnimationStates.ACTION;

			// Track the event
			CritterEscape.EnemiesDefeated++;

			// Mark this entity as dead
			HasDied = true;

			// Stop the movement
			Speed = 0;
			
			// Play the animation
			GetComponent<Animation>().Play ( "sink" );

			// Play the sink sound effect
			CritterEscape.PlaySound ( sSink, Vector3.zero, .7f );

			// 1.5 seconds gives the sink animation time to play before the object is removed.
			Destroy ( gameObject, 1.5f );
		}
	}

	/// <summary>
	/// Called in a constant loop when this entity is alive and
	/// determines when sound effects for footsteps are to be played
	/// </summary>
	private IEnumerator FootstepsRoutine()
	{
		// Keep looping while this entity is alive
		while ( !HasDied )
		{
			if ( CritterEscape.Player != null )
			{
				// Store the squared distance to the player
				float howFar = ( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude;

				// 40 * 40 = 1600 keeps footsteps within 40 units of the player. If the player is
				// farther away, the loop only yields one frame and checks again.
				if ( howFar < 40 * 40 )
				{
					// Alter the speed for walking or running
					float reduceSpeed = RunSpeed / Speed;

					// Check to see if this enemy is moving
					if ( !IsIdle && CritterEscape.GameplayActive )
					{
						// Create a float to hold the volume
						float givenVolume = 1 - ( howFar * ( 1.0f / 1600.0f ) ) - .5f;

						// Volume is 0.5 - d²/1600. At 20 units this gives 0.5 - 400/1600 = 0.25.
						// It reaches 0 at about 28.3 units (d² = 800), and the clamp keeps it from
						// going negative between there and 40.
						if ( givenVolume < 0 ) givenVolume = 0;

						// Play the footstep sound effect
						CritterEscape.PlaySound ( GetRandomFootStep(), Vector3.zero, givenVolume );
					}

					// Hold for the next footstep
					yield return new WaitForSeconds( .225f * reduceSpeed );
				}
			}

			// This per-frame yield keeps the loop from spinning without waiting when the player is
			// missing or far away.
			yield return null;
		}
	}

	/// <summary>
	/// Returns a random footstep clip
	/// </summary>
	private AudioClip GetRandomFootStep()
	{
		UnityEngine.Random.seed++;
		// The int overload excludes the maximum, so rand is 1 to 4 and each of the four clips has
		// an equal chance.
		int rand = UnityEngine.Random.Range( 1, 5 );

		switch ( rand )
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

	/// <summary>
	/// Plays a random flavor clip
	/// </summary>
	private void PlayFlavorClip()
	{
		if ( CanPlayFlavorClip )
		{
			UnityEngine.Random.seed++;
			// Values 1 to 7 give each flavor clip an equal chance. The default case covers 7.
			int rand = UnityEngine.Random.Range( 1, 8 );

			switch ( rand )
			{
			case 1:
				// Volume falls off as 1 - d²/1600: at 20 units it is 0.75, and it reaches 0 at 40
				// units.
				CritterEscape.PlaySound ( sFlavor1, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			case 2:
				CritterEscape.PlaySound ( sFlavor2, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			case 3:
				CritterEscape.PlaySound ( sFlavor3, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			case 4:
				CritterEscape.PlaySound ( sFlavor4, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			case 5:
				CritterEscape.PlaySound ( sFlavor5, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			case 6:
				CritterEscape.PlaySound ( sFlavor6, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			default:
				CritterEscape.PlaySound ( sFlavor7, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			}

			// Start the delay
			StartCoroutine ( FlavorClipDelay() );
		}
	}

	/// <summary>
	/// Plays one of three deaggro clips. These share the flavor-clip cooldown, so voice lines from
	/// both sets never overlap.
	/// </summary>
	private void PlayDeaggroClip()
	{
		if ( CanPlayFlavorClip )
		{
			UnityEngine.Random.seed++;
			// Values 1 to 3 give each deaggro clip an equal chance.
			int rand = UnityEngine.Random.Range( 1, 4 );

			switch ( rand )
			{
			case 1:
				CritterEscape.PlaySound ( sDeaggro1, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			case 2:
				CritterEscape.PlaySound ( sDeaggro2, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			default:
				CritterEscape.PlaySound ( sDeaggro3, Vector3.zero, 1.0f -
					( CachedTransform.position -
					CritterEscape.Player.CachedTransform.position ).sqrMagnitude *
					( 1.0f / 1600.0f ) );
				break;
			}

			// Start the delay
			StartCoroutine ( FlavorClipDelay() );
		}
	}

	/// <summary>
	/// Defines the delay for when an enemy can play a flavor clip
	/// </summary>
	private IEnumerator FlavorClipDelay()
	{
		// Blocking is set at once, before the first yield, so later calls in the same frame stay
		// silent.
		CanPlayFlavorClip = false;

		//Wait for up to 7 seconds for it to be ready
		UnityEngine.Random.seed++;
		// The int overload waits a whole number of seconds from 3 to 7; 8 is excluded.
		yield return new WaitForSeconds( UnityEngine.Random.Range ( 3, 8 ) );

		CanPlayFlavorClip = true;
	}
	#endregion
}
