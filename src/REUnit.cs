/*
 * Registers the unit with the registry by ID and, when it has one, under its faction too.
 * SetFaction moves a registered unit from its old faction entry to the new one. Before Start, ID
 * is 0 and only the field is set, and OnInitialized adds the faction entry later.
 */
using UnityEngine;

public class REUnit : REObject
{
	public string Faction;
	public bool HasFaction;
	public string UnitType;

	public void SetFaction (string theFaction)
	{
		if (ID != 0 && HasFaction)
		{
			Registry.UnRegisterUnit(ID, Faction);
		}
		Faction = theFaction;
		HasFaction = true;
		if (ID != 0)
		{
			Registry.RegisterUnit(this, ID, Faction);
		}
	}

	public virtual float GetStat (string theStat, string theField)
	{
		return 0f;
	}

	public override void OnInitialized ()
	{
		base.OnInitialized ();
		Registry.RegisterUnit(this, ID);
		if (HasFaction)
		{
			Registry.RegisterUnit(this, ID, Faction);
		}
	}

	public override void OnDestroyed ()
	{
		base.OnDestroyed ();
		if (ID != 0)
		{
			Registry.UnRegisterUnit(ID);
			if (HasFaction)
			{
				Registry.UnRegisterUnit(ID, Faction);
			}
		}
	}
}
