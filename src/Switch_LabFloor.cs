/*
 * A floor switch that, on each hit, swaps which of two plane renderers shows, starting from
 * DefaultsToOn, and records hit statistics along with a one-time achievement count.
 */
using UnityEngine;

public class Switch_LabFloor : CESwitch {

	public MeshRenderer TogglePlaneOff;
	public MeshRenderer TogglePlaneOn;

	/// <summary>
	/// HitOnce and hasBeenHit are both set on the first hit; HitOnce gates the repeat-hit event and
	/// hasBeenHit gates the achievement count.
	/// </summary>
	private bool HitOnce;

	private bool hasBeenHit;

	public bool DefaultsToOn;

	public override void OnActivate (GameObject source)
	{
		base.OnActivate (source);


		CritterEscape.TrackEvent("Total Switches Hit", true);
		
		if(HitOnce)
			CritterEscape.TrackEvent("Total Switches Hit More Than Once", true);
		else
			HitOnce = true;
		
		
		if( ! hasBeenHit)
		{
			hasBeenHit = true;
			AchievementsManager.CheckForAchievement("SwitchesHit", ++CritterEscape.SwitchesHit);
		}

		// The state is read from TogglePlaneOff alone, so the two renderers must always be set as
		// opposites, as OnInitialized does.
		if(TogglePlaneOff.enabled)
		{
			TogglePlaneOff.enabled = false;
			TogglePlaneOn.enabled = true;
		}
		else
		{
			TogglePlaneOff.enabled = true;
			TogglePlaneOn.enabled = false;
		}
	}

	public override void OnInitialized ()
	{
		base.OnInitialized ();

		if(DefaultsToOn)
		{
			TogglePlaneOff.enabled = false;
			TogglePlaneOn.enabled = true;
		}
		else
		{
			TogglePlaneOff.enabled = true;
			TogglePlaneOn.enabled = false;
		}
	}

	public override void OnDestroyed ()
	{
		base.OnDestroyed ();
	}

	public override void OnEnterFrame ()
	{
		base.OnEnterFrame ();
	}
}
