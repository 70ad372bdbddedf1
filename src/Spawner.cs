/*
 * Spawns NPC prefabs at its own position on a repeating timer while the player is near.
 * OnInitialized sets a one-second delay and starts the timer, which calls Activate after each
 * delay and then re-arms itself. Each activation spawns only when the player is in range and fewer
 * than two spawned characters are tracked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner : REActor {

	public GameObject SpawnPrefab;
	public float ActivationDelay;
	private List<CECharacter> ActiveNPCs;

	public void StartActivationTimer()
	{
		LoopActivationTimer ();
	}

	public void StartActivationTimer(float delay)
	{
		ActivationDelay = delay;
		LoopActivationTimer ();
	}

	private void LoopActivationTimer()
	{
		StartCoroutine (ActivationTimer ());
	}
	
	IEnumerator ActivationTimer()
	{
		yield return new WaitForSeconds (ActivationDelay);
		Activate (null);
		// A fresh coroutine is started after every activation, so the cycle keeps going for as
		// long as this component can run coroutines.
		LoopActivationTimer ();
	}

	public override void OnActivate (GameObject source)
	{
		base.OnActivate (source);

		float distSq = (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude;

		// A squared distance below 4400 means the player is within about 66 units.
		if(distSq<4400 && ActiveNPCs.Count<2)
		{
			GameObject spawned = (GameObject) Instantiate(SpawnPrefab, CachedTransform.position, CachedTransform.rotation);
			CECharacter c = spawned.GetComponent<CECharacter>();
			
			if(c != null)
			{
				ActiveNPCs.Add (c);

				// The spawn point becomes the character's first roaming waypoint.
				c.RoamingWaypoints.Add(c.CachedTransform.position);
			}
		}

	}

	public override void OnInitialized ()
	{
		base.OnInitialized ();

		ActiveNPCs = new List<CECharacter> ();

		StartActivationTimer (1f);
	}
}
