/*
 * Adds a timed AI loop and line-of-sight tests to a unit. ActivateAI starts one coroutine that
 * calls the OnAITick hook every AIInterval seconds unless the unit is asleep, meaning farther from
 * the player than SleepDistance; IgnoreSleepTimer skips that test. The line checks use
 * Physics.Linecast on the collision and static-object layers and return true when a collider on
 * those layers lies on the line.
 */
using UnityEngine;
using System.Collections;

public class RESentient : REUnit
{
	public bool IgnoreSleepTimer;
	public bool UseBoundsForLineOfSightChecks;
	private float AIInterval;
	private bool AIActive;

	public void ActivateAI (float interval)
	{
		AIInterval = interval;
		// A later call only changes the interval, which is read before each wait, so a second
		// coroutine is never started.
		if (!AIActive)
		{
			AIActive = true;
			StartCoroutine(AITimer());
		}
	}

	private IEnumerator AITimer ()
	{
		while (true)
		{
			yield return new WaitForSeconds(AIInterval);
			if (IgnoreSleepTimer || !IsAsleep())
			{
				OnAITick();
			}
		}
	}

	private bool IsAsleep ()
	{
		if (CritterEscape.Player == null)
		{
			return false;
		}
		// SleepDistance is compared with the squared distance: a value of 100 puts the cutoff at
		// 10 units.
		return (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude > CritterEscape.SleepDistance;
	}

	public bool CheckLineOfSightFromRegistration (Vector3 target)
	{
		return Physics.Linecast(CachedTransform.position, target, LineOfSightMask());
	}

	public bool CheckLineOfSightFromBounds (Vector3 target)
	{
		Bounds theBounds = CachedCollider.bounds;
		// Crossing up with the direction to the target gives a horizontal sideways vector. Scaled
		// to the x extent, it moves two rays to the left and right edges of the bounds, and the
		// result is true if either ray hits. A target straight above the centre gives a zero
		// vector, and both rays then start at the centre.
		Vector3 side = Vector3.Cross(Vector3.up, target - theBounds.center);
		side = side.normalized * theBounds.extents.x;
		int layerMask = LineOfSightMask();
		return Physics.Linecast(theBounds.center + side, target, layerMask) || Physics.Linecast(theBounds.center - side, target, layerMask);
	}

	private int LineOfSightMask ()
	{
		return (1 << REGame.CollisionLayer) | (1 << REGame.StaticObjectsLayer);
	}

	public REUnit GetNearestUnit (string ofFaction, float withinRange)
	{
		return RETargetingUtility.GetNearestUnit(CachedTransform.position, ofFaction, withinRange);
	}

	public virtual void OnAITick ()
	{
	}

	public virtual void OnStatModified (string theStat, float byAmount)
	{
	}
}
