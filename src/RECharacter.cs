/*
 * Walks a character toward a destination with a CharacterController. SetDestination records the
 * target and, when pathing is on, asks PathSeeker for a route. PathComplete stores the returned
 * points, and SetWaypoint picks the current one, skipping any already within reach. Each frame,
 * OnEnterFrame runs AdvanceToDestination unless Encumbered, then picks an idle, walk or run
 * animation. OnAITick refreshes DestinationInLineOfSight and IsIdle. Stun, ActionDelay and Die set
 * the flags that Encumbered reads and the ACTION state that freezes animation switching.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RECharacter : RESentient {
	
	public enum AnimationStates {
		NONE,
		WALKING,
		RUNNING,
		IDLE,
		ACTION
	};

	public bool PathingEnabled = true;
	[HideInInspector] public CharacterController CC;
	[HideInInspector] public Seeker PathSeeker;
	public float WalkSpeed = 6f;
	public float RunSpeed = 10f;
	public bool ObeysAnimationStates;
	public AnimationStates CurrentAnimationState;
	public float Speed = 1f;
	public float SpeedMod = 1f;
	public bool Stunned;
	public bool HasDied;
	public bool PerformingAction;

	public bool RotatesTowardDestination = true;
	public float FieldOfView = 85f;
	public float ViewDistance = 20f;
	public bool IsIdle;
	private Vector3 Destination;
	private Vector3 StoredDestination;
	private Vector3 CurrentWaypoint;
	private int CurrentWaypointIndex;
	private Vector3 LastPosition;
	public float DistanceToNextWaypoint;
	public bool AtDestination;
	public float WaypointLeeway = 1;
	public float CompletionLeeway = 3;
	public bool DestinationInLineOfSight;
	public bool IgnoreDestinationInputs;
	public Vector3[] Waypoints = new Vector3[0];
	public bool AlwaysPathfind = true;
	public float FlockingDistance = 0.5f;

	// Utility Methods.
	public bool ObjectInFieldOfView (Transform obj) {
		Vector3 theBoundedPosition = obj.position;
		theBoundedPosition.y += obj.collider.bounds.size.y * 0.5f;
		if (!CheckLineOfSightFromRegistration(theBoundedPosition)) {
			float rangedDistance = (CachedTransform.position - obj.position).sqrMagnitude;
			if (rangedDistance <= (ViewDistance*ViewDistance) * CritterEscape.EnemyViewMod) {
				Vector3 theTarget = CachedTransform.position - obj.position;
				float theAngle = Vector3.Angle (CachedTransform.forward, theTarget) - 180;
				if (Mathf.Abs (theAngle) < FieldOfView) {
					return true;
				}
			}
		}
		return false;
	}

	public bool BlockedByWall (Transform obj) {
		Vector3 theBoundedPosition = obj.position;
		theBoundedPosition.y += obj.collider.bounds.size.y * 0.5f;
		if (CheckLineOfSightFromRegistration(theBoundedPosition)) {
			return true;
		}
		return false;
	}

	public void FacePoint (Vector3 thePosition) {
		Vector3 theTarget = thePosition - CachedTransform.position;
		// Dropping the height difference and then clearing x and z Euler angles leaves yaw only,
		// so the character never tilts.
		theTarget.y = 0;
		if (theTarget != Vector3.zero) {
			CachedTransform.rotation = Quaternion.LookRotation(theTarget);
			CachedTransform.eulerAngles = new Vector3(0,CachedTransform.eulerAngles.y,0);
		}
	}

	public void TurnTowardPoint (Vector3 thePosition) {
		Vector3 theTarget = thePosition - CachedTransform.position;
		theTarget.y = 0;
		if (theTarget != Vector3.zero) {
			// Each frame covers a Speed * deltaTime fraction of the remaining turn. At Speed 6 and
			// 0.016 seconds per frame, that is about 10 percent, so turning rate follows movement
			// speed.
			CachedTransform.rotation = Quaternion.Slerp (CachedTransform.rotation, Quaternion.LookRotation(theTarget), Speed * Time.deltaTime);
			CachedTransform.eulerAngles = new Vector3(0,CachedTransform.eulerAngles.y,0);
		}
	}

	public virtual void AdvanceTowardPoint (Vector3 thePosition) {
		Vector3 theTarget = thePosition - CachedTransform.position;
		theTarget.y = 0;
		// A point straight above or below normalizes to zero, so the character turns but does not
		// move.
		theTarget.Normalize ();
		if (RotatesTowardDestination) {
			TurnTowardPoint(thePosition);
		}
		if (CC) {
			CC.Move (theTarget * Speed * SpeedMod * Time.deltaTime);
		}		
	}

	public void AdvanceToDestination () {
		if (!AtDestination) {
			Vector3 Me = new Vector3(CachedTransform.position.x,1,CachedTransform.position.z);
			Vector3 It = new Vector3(Destination.x, 1, Destination.z);
			// This is the squared horizontal distance to Destination, not to the waypoint, because
			// both heights are forced to 1. Every arrival test below reads this value.
			DistanceToNextWaypoint = (Me - It).sqrMagnitude;
			bool HasArrived = false;
			bool MovingDirectly = false;
			bool Pathfinder = AlwaysPathfind;

			// Step-by-step following is dropped once the current waypoint is the last one, or when
			// there are no waypoints at all.
			if (CurrentWaypointIndex + 1 >= Waypoints.Length) {
				Pathfinder = false;
			}

			// The character heads straight for Destination when pathing is off, or when the
			// destination is visible and no waypoints remain to follow. It stops within
			// CompletionLeeway: 3 gives a squared limit of 9.
			if ((DestinationInLineOfSight && PathingEnabled == true) || !PathingEnabled) {
				if (!Pathfinder) {
					MovingDirectly = true;
					if (DistanceToNextWaypoint >= CompletionLeeway*CompletionLeeway) {
						AdvanceTowardPoint (Destination);
					} else {
						HasArrived = true;
					}
				}
			}

			// Walks toward the current waypoint, then lets SetWaypoint advance the index once the
			// waypoint is close. Arrival still measures distance to Destination: within
			// WaypointLeeway on intermediate legs, within CompletionLeeway on the last.
			if (!MovingDirectly) {
				if (CurrentWaypointIndex < Waypoints.Length-1) {
					if (DistanceToNextWaypoint >= WaypointLeeway*WaypointLeeway) {
						AdvanceTowardPoint (CurrentWaypoint);
						SetWaypoint (CurrentWaypointIndex);
					} else {
						HasArrived = true;
					}
				} else {
					if (DistanceToNextWaypoint >= CompletionLeeway*CompletionLeeway) {
						AdvanceTowardPoint (CurrentWaypoint);
						SetWaypoint (CurrentWaypointIndex);
					} else {
						HasArrived = true;
					}
				}
			}

			// AtDestination stops all further movement until SetDestination clears it.
			if (HasArrived) {
				AtDestination = true;
				OnDestinationReached();
			}
		}
	}

	private void Flock () {
		if (HasFaction) {
			List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits(Faction);
			// A faction with no registered units returns before the range query.
			if (theUnits.Count == 0) {
				return;
			}
			List<REUnit> aroundMe = RETargetingUtility.UnitsWithinRange(theUnits, CachedTransform.position, FlockingDistance);
			foreach (REUnit unit in aroundMe) {
				if (unit != gameObject) {
					Vector3 theDirection = CachedTransform.position - unit.CachedTransform.position;
					theDirection.y = 0;
					theDirection.Normalize();
					CC.Move (theDirection * -0.06f);
				}
			}
		}
	}

	public void SetDestination (Vector3 target) {
		if (!IgnoreDestinationInputs) {
			// The stored height never changes from the value set in OnInitialized. Later targets
			// are flattened to that height.
			target.y = Destination.y;
			Destination = target;
			// A target within WaypointLeeway counts as reached without requesting a path. Until a
			// new path arrives, the old Waypoints stay in place.
			if ((CachedTransform.position - target).sqrMagnitude < WaypointLeeway * WaypointLeeway) {
				AtDestination = true;
			} else {
				AtDestination = false;
				if (PathingEnabled) {
					PathSeeker.StartPath (CachedTransform.position, target);
				}
			}
		}
	}

	private void SetWaypoint (int cpoint) {
		CurrentWaypointIndex = cpoint;
		// With nothing left to follow, the waypoint becomes the current position. Advancing toward
		// it then moves nothing.
		if (Waypoints == null || Waypoints.Length == 0 || CurrentWaypointIndex >= Waypoints.Length) {
			CurrentWaypoint = CachedTransform.position;
			return;
		}
		if (Waypoints.Length == 1) {
			CurrentWaypoint = Waypoints [0];
		} else {
			CurrentWaypoint = Waypoints[CurrentWaypointIndex];
			Vector3 waypointIgnoreY = CurrentWaypoint;
			waypointIgnoreY.y = CachedTransform.position.y;
			if (CurrentWaypointIndex < Waypoints.Length-1) {
				// Waypoints within WaypointLeeway horizontally are skipped by recursion, so
				// several can be passed in one call. For example, with points A, B and C and the
				// character by A, the index goes to 1, OnWaypointReached fires, and B is tested.
				// The last point advances past the end without the callback.
				if ( (CachedTransform.position - waypointIgnoreY).sqrMagnitude < WaypointLeeway*WaypointLeeway) {
					CurrentWaypointIndex++;				
					OnWaypointReached();
					SetWaypoint (CurrentWaypointIndex);
				}
			} else {
				if ( (CachedTransform.position - waypointIgnoreY).sqrMagnitude < WaypointLeeway*WaypointLeeway) {
					CurrentWaypointIndex++;
					SetWaypoint (CurrentWaypointIndex);
				}
			}
		}
	}

	public void PathComplete(Vector3[] newPoints) {
		// The hook runs before Waypoints is replaced, so overrides still see the previous route.
		OnPathGenerated();
		Waypoints = newPoints;
		SetWaypoint (0);
	}
	
	public void PathError() {
		Debug.Log ("Path Error Occured, no Path found.");
	}

	public bool Encumbered () {
		// Outside active gameplay, nothing counts as encumbering.
		if (CritterEscape.GameplayActive) {
			if (Stunned || HasDied || PerformingAction) {
				return true;
			}
		}
		return false;
	}

	public void ActionDelay (float duration) {
		CurrentAnimationState = AnimationStates.ACTION;
		PerformingAction = true;
		// Coroutines started by name can only be stopped by name, so a repeat call cancels the
		// earlier timer and the newest duration wins.
		StopCoroutine ("ActionDelayTimer");
		StartCoroutine ("ActionDelayTimer", duration);
	}

	private IEnumerator ActionDelayTimer (float duration) {
		yield return new WaitForSeconds (duration);
		// A dead character keeps ACTION, so its death animation is not replaced.
		if (!HasDied) {
			CurrentAnimationState = AnimationStates.NONE;
		}
		PerformingAction = false;
	}

	public void Stun (float duration) {
		Stunned = true;
		CurrentAnimationState = AnimationStates.ACTION;
		StopCoroutine ("StunTimer");
		StartCoroutine ("StunTimer", duration);
	}

	private IEnumerator StunTimer (float duration) {
		yield return new WaitForSeconds (duration);
		Stunned = false;
		if (!HasDied) {
			CurrentAnimationState = AnimationStates.NONE;
		}
	}

	public virtual void Die () {
		CurrentAnimationState = AnimationStates.ACTION;
		HasDied = true;
		// ACTION blocks the animation switching in OnEnterFrame, and HasDied blocks movement,
		// until the object is destroyed 2 seconds later.
		animation.Play("death");
		Destroy (gameObject, 2f);
	}

	public virtual void OnWaypointReached () {}
	public virtual void OnDestinationReached () {}
	public virtual void OnPathGenerated () {}

	public override void OnAITick ()
	{
		base.OnAITick ();
		if ((CachedTransform.position - Destination).sqrMagnitude > WaypointLeeway*WaypointLeeway) {
			if (UseBoundsForLineOfSightChecks) {
				DestinationInLineOfSight = !CheckLineOfSightFromBounds(Destination);
			} else {
				DestinationInLineOfSight = !CheckLineOfSightFromRegistration(Destination);
			}
		} else {
			DestinationInLineOfSight = false;
		}

		if (!Encumbered()) {
			// Moving no more than about 0.45 units (0.2 squared) since the last unencumbered tick
			// counts as idle. LastPosition starts at the origin, so the first tick rarely reads
			// idle.
			if ((CachedTransform.position - LastPosition).sqrMagnitude <= 0.2f) {
				IsIdle = true;
			} else {
				IsIdle = false;
			}
			LastPosition = CachedTransform.position;
		}
	}

	public override void OnStatModified (string theStat, float byAmount)
	{
		base.OnStatModified (theStat, byAmount);
	}

	public override void OnInitialized ()
	{
		base.OnInitialized ();
		CC = gameObject.GetComponent<CharacterController>();
		if (!CC) {
			CC = gameObject.AddComponent<CharacterController>();
		}
		PathSeeker = gameObject.GetComponent<Seeker>();
		if (!PathSeeker) {
			PathSeeker = gameObject.AddComponent<Seeker>();
		}
		PathSeeker.removeFirst = true;
		// Starting at its own position and already arrived keeps the character still until
		// SetDestination is called.
		Destination = CachedTransform.position;
		AtDestination = true;
		LastPosition = new Vector3(0,0,0);
	}

	public override void OnDestroyed()
	{
		base.OnDestroyed ();
	}

	public override void OnEnterFrame()
	{
		base.OnEnterFrame ();
		if (CritterEscape.GameplayActive && !Encumbered()) {
			AdvanceToDestination();
		}
		if (ObeysAnimationStates && CurrentAnimationState != AnimationStates.ACTION) {
			if (IsIdle) {
				if (CurrentAnimationState != AnimationStates.IDLE) {
					CurrentAnimationState = AnimationStates.IDLE;
					animation.Play("combat_idle");
				}
			} else {
				// Speed must exactly equal WalkSpeed or RunSpeed. Any other value keeps the
				// current animation.
				if (Speed == WalkSpeed) {
					if (CurrentAnimationState != AnimationStates.WALKING) {
						CurrentAnimationState = AnimationStates.WALKING;
						animation.Play("walk");
					}
				} else if (Speed == RunSpeed) {
					if (CurrentAnimationState != AnimationStates.RUNNING) {
						CurrentAnimationState = AnimationStates.RUNNING;
						animation.Play("run");
					}
				}
			}
		}
	}

}
