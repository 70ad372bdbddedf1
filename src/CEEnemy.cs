/*
 * An enemy character with sounds, effect prefabs and a HasSeenPlayer flag. It cycles through the
 * inherited roaming waypoints; with three waypoints the index runs 0, 1, 2, 0. An empty list does
 * nothing.
 */
using UnityEngine;

public class CEEnemy : CECharacter
{
	public AudioClip sDeath;
	public AudioClip sAlerted;
	public GameObject pConfused;
	public GameObject pAlerted;
	public GameObject pAttack;
	[HideInInspector] public bool HasSeenPlayer;
	private int CurrentRoamingWaypoint;

	public void RoamToCurrentWaypoint ()
	{
		if (RoamingWaypoints.Count > 0)
		{
			SetDestination(RoamingWaypoints[CurrentRoamingWaypoint]);
		}
	}

	public void RoamToNextWaypoint ()
	{
		if (RoamingWaypoints.Count > 0)
		{
			CurrentRoamingWaypoint = (CurrentRoamingWaypoint + 1) % RoamingWaypoints.Count;
			RoamToCurrentWaypoint();
		}
	}
}
