using UnityEngine;
using System.Collections;

/// <summary>
/// Spinning radar robot. It never chases. Each AI tick it fires at the nearest Team1 character that
/// is close enough, not behind a wall, and inside a narrow cone in front of it. The cone sweeps
/// round because the body keeps rotating every frame.
/// </summary>
public class NPC_TCB3 : CEEnemy {
	#region PUBLIC MEMBERS
	/// <summary>
	/// The object that this entity is targeting
	/// </summary>
	[HideInInspector]
	public CECharacter Target;
	/// <summary>
	/// Defines whether the Radar has been knocked off the top of this entity
	/// </summary>
	public bool RadarDisabled;
	/// <summary>
	/// The laser projectile for this entity to fire
	/// </summary>
	public GameObject LaserBlastPrefab;
	/// <summary>
	/// Defines which way to rotate this entity
	/// </summary>
	public bool RotatesClockwise = true;
	/// <summary>
	/// The Radar object on top of this entity
	/// </summary>
	public GameObject Scanner;
	/// <summary>
	/// The Transform axis of the Radar
	/// </summary>
	public Transform ScannerAxis;
	/// <summary>
	/// The actual Renderer component of the Radar to disable when damaged
	/// </summary>
	public Renderer ScannerRenderer;
	#endregion
	#region PRIVATE MEMBERS
	#endregion
	#region PUBLIC METHODS
	#region Events
	/// <summary>
	/// Called when this NPC is initialized for the first time
	/// </summary>
	public override void OnInitialized()
	{
		// Call the base class's method
		base.OnInitialized();

		// Don't allow unit pathing
		PathingEnabled = false;
		// Make sure this NPC is in the NPC-friendly faction
		SetFaction ( "Team2" );

		// Activate the AI at the speed of .2 seconds per cycle
		ActivateAI ( .2f );

		// Make this NPC always pathfind to the destination
		AlwaysPathfind = true;
		// Make sure the NPC doesn't attempt to rotate towards its destination
		RotatesTowardDestination = false;

		// Check to see if the Radar on top of this entity is disabled
		if ( RadarDisabled )
		{
			// DIsable the Renderer component of the Radar
			ScannerRenderer.enabled = false;
		}

		// Make sure this NPC always ticks their AI cycle, even if the alert level is low
		IgnoreSleepTimer = true;

		// Perform the roam
		RoamToCurrentWaypoint();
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

		// Check to see if the Radar is disabled
		if ( RadarDisabled )
		{
			// Set the flag to false
			RadarDisabled = false;
			// Enable the Radar render again
			ScannerRenderer.enabled = true;
		}

		// Go roam again
		RoamToNextWaypoint();
	}

	/// <summary>
	/// Called everytime this NPC completes their AI cycle.
	/// </summary>
	public override void OnAITick()
	{
		// Call the base class's method
		base.OnAITick();

		// Check to see if this NPC is not encumbered and that the gameplay is active
		if ( !Encumbered() && CritterEscape.GameplayActive )
		{
			// Create a float to store the distance for checking sight
			float viewDis = ViewDistance;

			// Check to see if the game is alarmed
			if ( CritterEscape.Alarmed ) { viewDis += 1000f; }

			// Check to see if the player cannot be seen
			if ( CritterEscape.Player.StealthMode ||
				CritterEscape.Player.DisguiseMode )
			{
				// Set the view distance to nothing
				viewDis = 0;
			}

			// Set a registered unit to store the closest team member to this NPC
			REUnit closestUnit = GetNearestUnit ( "Team1", viewDis );
			// Set a character to store the RE Entity associated with the registered unit
			CECharacter enemyCharacter = null;

			// Check to see if the closest team member exists
			if ( closestUnit != null )
			{
				// Retrieve the CECharacter entity from it
				enemyCharacter = closestUnit.gameObject.GetComponent<CECharacter>();
			}

			// Check to see if a usable RE Entity has been found
			if ( enemyCharacter != null )
			{
				// Set a vector to store the position to look at on the enemy's entity
				Vector3 lookPosition = enemyCharacter.CachedTransform.position;

				// Set the look position's y value to the middle of the enemy entity
				lookPosition.y = lookPosition.y +
					( enemyCharacter.CachedTransform.collider.bounds.size.y * .5f );

				// Check to see if this NPC is not blocked by a wall
				if ( !CheckLineOfSightFromRegistration ( lookPosition ) )
				{
					// Create a float to hold the squared magnitude
					float sqrMagnitude = ( CachedTransform.position -
						enemyCharacter.CachedTransform.position ).sqrMagnitude;

					// Check to see if the team member is within line of sight
					if ( sqrMagnitude <= viewDis * viewDis )
					{
						// Create a vector3 to store the NPC->Team member direction
						Vector3 npc2Member = CachedTransform.position -
							enemyCharacter.CachedTransform.position;

						// Create a float to store the angle between the NPC direction and the
						// the direction of the team member
						float angle = Vector3.Angle ( CachedTransform.forward,
							npc2Member ) - 180f;

						// Check to see if the team member is within the line of sight of this NPC
						if ( Mathf.Abs ( angle ) < 30f )
						{
							// Check to see if this is the player and we haven't seen them before
							if ( !HasSeenPlayer && enemyCharacter == CritterEscape.Player )
							{
								// Set the flag to true
								HasSeenPlayer = true;
								// Count this as another sighting
								CritterEscape.TimesSeenByEnemies++;
							}

							// Have this NPC attack the player
							PerformAttack ( enemyCharacter );
						}
					}
				}
			}
			// Check to see if this NPC has reached it's current destination
			else if ( AtDestination )
			{
				// Retarget to the next waypoint
				RoamToNextWaypoint();
			}
			// Otherwise
			else
			{
				// Have the NPC continue walking towards its destination
				RoamToCurrentWaypoint();
			}
		}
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

		// Check to see that the target exists
		if ( target != null )
		{
			// Sleep the NPC for two seconds
			ActionDelay ( 2.0f );

			// Play the sound effect
			CritterEscape.PlaySound ( sAlerted, Vector3.zero );

			// Play the alerted effect
			GameObject alertedFX = ( GameObject )GameObject.Instantiate ( pAlerted, CachedTransform.position + ( ( Vector3.up * CC.center.y ) * 2 ), Quaternion.identity );
			// The alert effect is parented so it moves and turns with the robot for as long as it
			// exists.
			alertedFX.transform.parent = CachedTransform;

			// Create the blast object
			GameObject blast = ( GameObject )GameObject.Instantiate ( LaserBlastPrefab );

			// Place it above this entity
			blast.transform.position = CachedTransform.position + new Vector3( 0, 3.8f, 0 );

			// Retrieve the components from the laser blast
			LaserBlastIntro laserBlast = blast.GetComponent<LaserBlastIntro>();

			// Set the target
			laserBlast.Target = target.CachedTransform;

			// Disable the render component of the sensor until the routine is over
			ScannerRenderer.enabled = false;

			// Check to see that the target is the player
			if ( target.gameObject == CritterEscape.Player.gameObject )
			{
				// Track the event
				CritterEscape.TrackEvent ( "Total Times Defeated", true );
				// A general counter and a per-enemy counter are both sent, so each defeat is
				// counted twice in the statistics.
				CritterEscape.TrackEvent ( "Total Times Defeated by TCB3", true );
				// The pre-increment bumps the running total before the achievement check, so the
				// check sees the count including this defeat.
				AchievementsManager.CheckForAchievement ( "KOdByTCB",
					++CritterEscape.KOdByTCB );

				// Check to see that the player isn't Mayhem'd
				if ( !CritterEscape.Player.MightyMuckActive )
				{
					// Mark the player as caught by this entity
					CritterEscape.Player.SetCaught ( CachedTransform );
				}
			}
			// Otherwise
			else
			{
				// Track the event
				CritterEscape.TrackEvent ( "Total Caged Critters Defeated", true );
				CritterEscape.TrackEvent ( "Total Caged Critters Defeated by TCB3", true );
				AchievementsManager.CheckForAchievement ( "CrittersSacrificed",
					++CritterEscape.CrittersSacrificed );

				// Have the target die
				target.Die();
			}
		}

		// Wait two seconds before showing the Radar again
		yield return new WaitForSeconds ( 2 );

		// RE-enable the render component of the Radar, unless it has been knocked off
		ScannerRenderer.enabled = !RadarDisabled;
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

		// Spin this entity
		if ( RotatesClockwise )
		{
			// The spin rate does not depend on frame rate: 80 degrees per second makes a full turn
			// in 4.5 seconds. The sight cone in OnAITick moves with this rotation.
			CachedTransform.Rotate( Vector3.up * Time.deltaTime * 80 );
		}
		else
		{
			// Counter-clockwise spin at the same 80 degrees per second.
			CachedTransform.Rotate( Vector3.up * Time.deltaTime * -80 );
		}
	}
	#endregion
}
