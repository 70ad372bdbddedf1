/*
 * Activate hands the source on to the virtual OnActivate. The base version plays sActivate through
 * CritterEscape.PlaySound when a clip is set, and subclasses extend it.
 */
using UnityEngine;

public class REActor : REObject {

	public bool IsActive;
	public AudioClip sActivate;

	public void Activate (GameObject source) {
		OnActivate(source);
	}

	public virtual void OnActivate (GameObject source) {
		if (sActivate != null) {
			CritterEscape.PlaySound(sActivate, Vector3.zero);
		}
	}

	public override void OnInitialized ()
	{
		base.OnInitialized ();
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
