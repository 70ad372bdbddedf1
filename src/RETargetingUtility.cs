/*
 * Static queries over the objects and units supplied by REGame.GetGameInstanceObject(): lookups by
 * name or type, random picks and nearest searches, some with a faction overload, plus filters and
 * insertion sorts over a list the caller passes in. Every lookup fetches its list anew from the
 * game instance and scans it linearly, keeping no state between calls. Distances are compared as
 * squared magnitudes, so no square roots are taken, and range arguments are squared to match.
 */
using UnityEngine;
using System.Collections.Generic;
public class RETargetingUtility {
	public RETargetingUtility()
	{

	}
//By Name

	public static REObject FindObjectWithName(string internalName)
	{
		// Returns the first object in list order whose InternalName equals internalName by exact,
		// case-sensitive string comparison, or null if none match or the list is empty.
		List<REObject> theObjects = REGame.GetGameInstanceObject().GetAllObjects();
		foreach (REObject theObject in theObjects)
		{
			if (theObject.InternalName == internalName)
				return theObject;
		}
		return null;
	}
	public static List<REObject> FindAllObjectsWithName(string internalName)
	{
		// Collects every match in list order; when nothing matches it returns an empty list rather
		// than null.
		List<REObject> objectsWithName = new List<REObject>();
		List<REObject> theObjects = REGame.GetGameInstanceObject().GetAllObjects();
		foreach (REObject theObject in theObjects)
		{
			if (theObject.InternalName == internalName)
				objectsWithName.Add(theObject);
		}
		return objectsWithName;
	}

//Random

	public static REObject GetRandomObject()
	{
		List<REObject> theObjects = REGame.GetGameInstanceObject().GetAllObjects();
		if (theObjects.Count > 0)
		{
			// Random.Range with int arguments excludes the maximum, so the index runs from 0 to
			// Count-1; for example, Count 3 yields 0, 1 or 2. An empty list returns null instead
			// of indexing.
			return theObjects[Random.Range(0, theObjects.Count)];
		}
		else
			return null;
	}

//Nearest

	public static REObject GetNearestObject(Vector3 source)
	{
		REObject nearest = null;
		List<REObject> theObjects = REGame.GetGameInstanceObject().GetAllObjects();
		if (theObjects.Count > 0)
		{
			// Seeds the best distance with the first object's squared distance so that any
			// non-empty list yields a result. The loop then visits that object again, which leaves
			// the seed unchanged.
			nearest = theObjects[0];
			Vector3 vectorToSource = source - nearest.CachedTransform.position;
			float nearestDistanceSqr = vectorToSource.sqrMagnitude;
			float dist = nearestDistanceSqr;
			foreach (REObject theObject in theObjects)
			{
				vectorToSource = source - theObject.CachedTransform.position;
				dist = vectorToSource.sqrMagnitude;
				// Because the test is <=, ties go to the later object in the list: with squared
				// distances 4, 1, 1, the third object is returned.
				if (dist <= nearestDistanceSqr)
				{
					nearestDistanceSqr = dist;
					nearest = theObject;
				}
			}
		}
		return nearest;
	}
	
	public static REObject GetNearestObject(Vector3 source, float WithinRange)
	{
		REObject nearest = null;
		List<REObject> theObjects = REGame.GetGameInstanceObject().GetAllObjects();
		if (theObjects.Count > 0)
		{
			Vector3 vectorToSource = new Vector3();
			float dist = 0;
			// Seeding with the squared range instead of the first object means only objects within
			// WithinRange, inclusive, can win, and the result stays null when none are in range.
			// For example, range 5 gives a limit of 25, so an object at distance 5 qualifies and
			// one at 5.1 (26.01) does not. A negative range acts like its absolute value.
			float nearestDistanceSqr = (WithinRange*WithinRange);
			foreach (REObject theObject in theObjects)
			{
				vectorToSource = source - theObject.CachedTransform.position;
				dist = vectorToSource.sqrMagnitude;
				if (dist <= nearestDistanceSqr)
				{
					nearestDistanceSqr = dist;
					nearest = theObject;
				}
			}
		}
		return nearest;
	}
	
//By Name

	public static REUnit FindUnitWithName(string internalName)
	{
		// The same first-match scan as FindObjectWithName, run over units instead of objects.
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits();
		foreach (REUnit theUnit in theUnits)
		{
			if (theUnit.InternalName == internalName)
				return theUnit;
		}
		return null;
	}
	public static REUnit FindUnitWithName(string internalName, string ofFaction)
	{
		// This faction overload scans only the list that GetAllUnits(ofFaction) returns and
		// applies no faction test of its own.
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		foreach (REUnit theUnit in theUnits)
		{
			if (theUnit.InternalName == internalName)
				return theUnit;
		}
		return null;
	}
	public static List<REUnit> FindAllUnitsWithName(string internalName)
	{
		// Every unit with an exactly matching InternalName, in list order; the result is empty,
		// never null, when none match.
		List<REUnit> unitsWithName = new List<REUnit>();
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits();
		foreach (REUnit theUnit in theUnits)
		{
			if (theUnit.InternalName == internalName)
				unitsWithName.Add(theUnit);
		}
		return unitsWithName;
	}
	public static List<REUnit> FindAllUnitsWithName(string internalName, string ofFaction)
	{
		List<REUnit> unitsWithName = new List<REUnit>();
		// Same as the overload above, restricted to the list GetAllUnits(ofFaction) returns.
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		foreach (REUnit theUnit in theUnits)
		{
			if (theUnit.InternalName == internalName)
				unitsWithName.Add(theUnit);
		}
		return unitsWithName;
	}

	public static REUnit FindUnitOfType(string theType)
	{
		// Matches UnitType by exact string equality and returns the first hit in list order, or
		// null.
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits();
		foreach (REUnit theUnit in theUnits)
		{
			if (theUnit.UnitType == theType)
				return theUnit;
		}
		return null;
	}
	public static REUnit FindUnitOfType(string theType, string ofFaction)
	{
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		foreach (REUnit theUnit in theUnits)
		{
			if (theUnit.UnitType == theType)
				return theUnit;
		}
		return null;
	}
	public static List<REUnit> FindAllUnitsOfType(string theType)
	{
		// Every unit whose UnitType equals theType, in list order; the list may be empty.
		List<REUnit> unitsOfType = new List<REUnit>();
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits();
		foreach (REUnit theUnit in theUnits)
		{
			if (theUnit.UnitType == theType)
				unitsOfType.Add(theUnit);
		}
		return unitsOfType;
	}
	public static List<REUnit> FindAllUnitsOfType(string theType, string ofFaction)
	{
		List<REUnit> unitsOfType = new List<REUnit>();
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		foreach (REUnit theUnit in theUnits)
		{
			if (theUnit.UnitType == theType)
				unitsOfType.Add(theUnit);
		}
		return unitsOfType;
	}

//Random

	public static REUnit GetRandomUnit()
	{
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits();
		if (theUnits.Count > 0)
		{
			// The index runs from 0 to Count-1 because the int overload of Random.Range excludes
			// the maximum; an empty list gives null.
			return theUnits[Random.Range(0, theUnits.Count)];
		}
		else
			return null;
	}
	public static REUnit GetRandomUnit(string ofFaction)
	{
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		if (theUnits.Count > 0)
		{
			return theUnits[Random.Range(0, theUnits.Count)];
		}
		else
			return null;
	}

//Nearest

	public static REUnit GetNearestUnit(Vector3 source)
	{
		REUnit nearest = null;
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits();
		if (theUnits.Count > 0)
		{
			// The same seeded nearest search as GetNearestObject; ties also go to the later unit
			// in the list.
			nearest = theUnits[0];
			Vector3 vectorToSource = source - nearest.CachedTransform.position;
			float nearestDistanceSqr = vectorToSource.sqrMagnitude;
			float dist = nearestDistanceSqr;
			foreach (REUnit theUnit in theUnits)
			{
				vectorToSource = source - theUnit.CachedTransform.position;
				dist = vectorToSource.sqrMagnitude;
				if (dist <= nearestDistanceSqr)
				{
					nearestDistanceSqr = dist;
					nearest = theUnit;
				}
			}
		}
		return nearest;
	}
	public static REUnit GetNearestUnit(Vector3 source, string ofFaction)
	{
		REUnit nearest = null;
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		if (theUnits.Count > 0)
		{
			// Seeded from the first unit of the faction list, so the result is null only when that
			// list is empty.
			nearest = theUnits[0];
			Vector3 vectorToSource = source - nearest.CachedTransform.position;
			float nearestDistanceSqr = vectorToSource.sqrMagnitude;
			float dist = nearestDistanceSqr;
			foreach (REUnit theUnit in theUnits)
			{
				vectorToSource = source - theUnit.CachedTransform.position;
				dist = vectorToSource.sqrMagnitude;
				if (dist <= nearestDistanceSqr)
				{
					nearestDistanceSqr = dist;
					nearest = theUnit;
				}
			}
		}
		return nearest;
	}
	
	public static REUnit GetNearestUnit(Vector3 source, float WithinRange)
	{
		REUnit nearest = null;
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits();
		if (theUnits.Count > 0)
		{
			Vector3 vectorToSource = new Vector3();
			float dist = 0;
			// Only units at a squared distance of at most WithinRange squared are candidates; if
			// none are in range, the result is null.
			float nearestDistanceSqr = (WithinRange*WithinRange);
			foreach (REUnit theUnit in theUnits)
			{
				vectorToSource = source - theUnit.CachedTransform.position;
				dist = vectorToSource.sqrMagnitude;
				if (dist <= nearestDistanceSqr)
				{
					nearestDistanceSqr = dist;
					nearest = theUnit;
				}
			}
		}
		return nearest;
	}
	public static REUnit GetNearestUnit(Vector3 source, string ofFaction, float WithinRange)
	{
		REUnit nearest = null;
		List<REUnit> theUnits = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		if (theUnits.Count > 0)
		{
			Vector3 vectorToSource = new Vector3();
			float dist = 0;
			// Combines the faction list with the inclusive range limit; a null result means no
			// unit of that list lies within range.
			float nearestDistanceSqr = (WithinRange*WithinRange);
			foreach (REUnit theUnit in theUnits)
			{
				vectorToSource = source - theUnit.CachedTransform.position;
				dist = vectorToSource.sqrMagnitude;
				if (dist <= nearestDistanceSqr)
				{
					nearestDistanceSqr = dist;
					nearest = theUnit;
				}
			}
		}
		return nearest;
	}
	
//Filters

	public static List<REUnit> UnitsOfFaction(List<REUnit> theList, string theFaction)
	{
		List<REUnit> filtered = new List<REUnit>();
		foreach (REUnit unit in theList)
		{
			// Null entries in theList are skipped rather than dereferenced, and theList itself is
			// left unchanged.
			if (unit != null)
			{
				if (unit.Faction == theFaction)
					filtered.Add(unit);
			}
		}
		return filtered;
	}
	public static List<REUnit> UnitsNotOfFaction(List<REUnit> theList, string theFaction)
	{
		List<REUnit> filtered = new List<REUnit>();
		foreach (REUnit unit in theList)
		{
			if (unit != null)
			{
				// Keeps every non-null unit whose Faction string differs from theFaction,
				// including any unit whose Faction is null when theFaction is not.
				if (unit.Faction != theFaction)
					filtered.Add(unit);
			}
		}
		return filtered;
	}
	
	public static List<REUnit> UnitsWithinRange(List<REUnit> theList, Vector3 source, float theRange)
	{
		List<REUnit> filtered = new List<REUnit>();
		foreach (REUnit unit in theList)
		{
			if (unit != null)
			{
				// The strict < excludes a unit at exactly theRange, unlike the inclusive nearest
				// searches; for example, range 3 keeps only squared distances below 9.
				if ((source - unit.CachedTransform.position).sqrMagnitude < (theRange*theRange))
				{
					filtered.Add(unit);
				}
			}
		}
		return filtered;
	}
	public static List<REUnit> UnitsBeyondRange(List<REUnit> theList, Vector3 source, float theRange)
	{
		List<REUnit> filtered = new List<REUnit>();
		foreach (REUnit unit in theList)
		{
			if (unit != null)
			{
				// The strict > also excludes a unit at exactly theRange, so together with
				// UnitsWithinRange a unit at that exact distance lands in neither result.
				if ((source - unit.CachedTransform.position).sqrMagnitude > (theRange*theRange))
				{
					filtered.Add(unit);
				}
			}
		}
		return filtered;
	}
	public static List<REUnit> UnitsWithStatLessThanPercent(List<REUnit> theList, string theStat, float theAmount)
	{
		List<REUnit> filtered = new List<REUnit>();
		foreach (REUnit unit in theList)
		{
			if (unit != null)
			{
				// Compares the stat's "Current" value directly against theAmount and computes no
				// percentage here, so theAmount must use whatever scale GetStat returns.
				if (unit.GetStat(theStat, "Current") < theAmount)
				{
					filtered.Add(unit);
				}
			}
		}
		return filtered;
	}
	public static List<REUnit> UnitsWithStatGreaterThanPercent(List<REUnit> theList, string theStat, float theAmount)
	{
		List<REUnit> filtered = new List<REUnit>();
		foreach (REUnit unit in theList)
		{
			if (unit != null)
			{
				// A strict > test, so a unit whose value equals theAmount is excluded here and in
				// the less-than filter alike.
				if (unit.GetStat(theStat, "Current") > theAmount)
				{
					filtered.Add(unit);
				}
			}
		}
		return filtered;
	}
	public static List<REUnit> UnitsWithStatEqualToPercent(List<REUnit> theList, string theStat, float theAmount)
	{
		List<REUnit> filtered = new List<REUnit>();
		foreach (REUnit unit in theList)
		{
			if (unit != null)
			{
				// Exact float equality, so values that differ only by rounding do not match.
				if (unit.GetStat(theStat, "Current") == theAmount)
				{
					filtered.Add(unit);
				}
			}
		}
		return filtered;
	}
	
//Sorts
	
	public static List<REUnit> SortByDistance(List<REUnit> theList, Vector3 source)
	{
		// A stable insertion sort into a new list, ascending by squared distance from source;
		// nulls are dropped and theList is left as it was.
		List<REUnit> sortedList = new List<REUnit>();
		foreach (REUnit unit in theList)
		{
			if (unit != null)
			{
				if (sortedList.Count == 0)
				{
					sortedList.Add(unit);
				}
				else
				{
					int i = 0;
					for (i = 0; i < sortedList.Count; i++)
					{
						// Each unit goes in before the first entry that is strictly farther away,
						// so equal distances keep their input order. For example, inputs at
						// squared distances 4, 1, 4 come out as 1, 4, 4, with the two 4s in their
						// original order.
						if ((source - unit.CachedTransform.position).sqrMagnitude < (source - sortedList[i].CachedTransform.position).sqrMagnitude)
						{
							sortedList.Insert(i, unit);
							break;
						}
					}
					// If the loop finished without inserting, i equals Count and the unit is the
					// farthest so far, so it goes last. After an insert, break leaves i below the
					// grown Count, so the unit is never added twice.
					if (i == sortedList.Count)
					{
						sortedList.Add(unit);
					}
				}
			}
		}		
		return sortedList;
	}
	public static List<REUnit> SortByStatValue(List<REUnit> theList, string theStat)
	{
		// Sorts ascending by the stat's "Current" value with the same stable insertion scheme as
		// SortByDistance.
		List<REUnit> sortedList = new List<REUnit>();
		foreach (REUnit unit in theList)
		{
			if (unit != null)
			{
				if (sortedList.Count == 0)
				{
					sortedList.Add(unit);
				}
				else
				{
					int i = 0;
					for (i = 0; i < sortedList.Count; i++)
					{
						// GetStat is called anew for each comparison, so sorting n units can call
						// it on the order of n squared times.
						if (unit.GetStat(theStat, "Current") < sortedList[i].GetStat(theStat, "Current"))
						{
							sortedList.Insert(i, unit);
							break;
						}
					}
					if (i == sortedList.Count)
					{
						sortedList.Add(unit);
					}
				}
			}
		}		
		return sortedList;
	}
}
