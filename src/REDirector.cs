/*
 * Passes each activation on to every actor in Actors. With RequiresConductor, ConductionReady
 * starts true and is flipped before the check, so the first activation is held back, the second
 * goes through, and so on.
 */
using UnityEngine;
using System.Collections.Generic;

public class REDirector : REActor {
	
	public List<REActor> Actors;
	public bool RequiresConductor;
	private bool ConductionReady;
	
	public override void OnActivate (GameObject source)
	{
		base.OnActivate (source);
		if (RequiresConductor) {
			ConductionReady = !ConductionReady;
		}
		if (ConductionReady) {
			foreach (REActor actor in Actors) {
				actor.Activate(source);
			}
		}
	}

	public override void OnInitialized ()
	{
		base.OnInitialized ();
		ConductionReady = true;
	}

	public override void OnDestroyed()
	{
		base.OnDestroyed ();
	}
	
	public override void OnEnterFrame()
	{
		base.OnEnterFrame ();
	}

}
