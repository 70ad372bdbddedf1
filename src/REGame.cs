/*
 * Keeps a lazily created registry. It hands out increasing integer ids to objects and stores units
 * by caller-given id, both globally and per faction name. The global and faction unit tables are
 * updated by separate overloads, so callers must register and unregister in both. Initialize must
 * run before any registry call, and GetGameInstanceObject does this when it creates the instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class REGame : MonoBehaviour {

	// Game Stuff.
	public static REGame GameInstance;
	public static bool Disabled;
	private int GID;
	private Dictionary<int, REObject> RegisteredObjects;
	private Dictionary<int, REUnit> RegisteredUnits;
	private Dictionary<string, Dictionary<int, REUnit>> RegisteredFactions;

	// Layers.
	public static int CollisionLayer = 8;
	public static int StaticObjectsLayer = 9;
	public static int InteractiveObjectsLayer = 10;
	public static int EffectsLayer = 11;
	public static int UILayer = 12;

	// Utility Methods.
	public static REGame GetGameInstanceObject () {
		// While Disabled is set, no new instance is built and the current static value is
		// returned.
		if (GameInstance == null && !Disabled) {
			GameObject gameInstance = GameObject.Find("GameInstance");
			if (gameInstance != null) {
				// A leftover object with the same name is destroyed, so only the freshly
				// initialized instance stays.
				Destroy (gameInstance);
			}
			GameObject tempInstance = new GameObject("GameInstance");
			REGame theInstance = tempInstance.AddComponent<REGame>();
			theInstance.Initialize();
			GameInstance = theInstance;
		}
		return GameInstance;
	}

	// Unity Methods.
	private void OnDisable () {
		Disabled = true;
	}
	
	private void OnEnable () {
		Disabled = false;
	}

	public void Initialize () {
		GID = 0;
		RegisteredObjects = new Dictionary<int, REObject>();
		RegisteredUnits = new Dictionary<int, REUnit>();
		RegisteredFactions = new Dictionary<string, Dictionary<int, REUnit>>();
	}
	
	// Game Object Methods.
	
	public List<REObject> GetAllObjects () {
		return new List<REObject>(RegisteredObjects.Values);
	}
	
	public int RegisterObject (REObject o) {
		// Ids start at 1 and are never reused after removal, so 0 always marks a rejected
		// duplicate. For example, A gets 1, B gets 2, and after 1 is removed, C gets 3.
		if (!RegisteredObjects.ContainsValue (o)) {
			GID++;
			RegisteredObjects[GID] = o;
			return GID;
		} else {
			Debug.LogWarning("Attempted to Register Object: " + o.name + " which was already registered.");
			return 0;
		}
	}
	
	public void UnRegisterObject (int id) {
		if (RegisteredObjects.ContainsKey (id)) {
			RegisteredObjects.Remove (id);
		}
	}
	
	public REObject GetObjectById (int id) {
		if (RegisteredObjects.ContainsKey (id)) {
			return RegisteredObjects[id];
		}
		return null;
	}
	
	// Unit Methods
	
	public List<REUnit> GetAllUnits () {
		return new List<REUnit>(RegisteredUnits.Values);
	}
	
	public List<REUnit> GetAllUnits (string ofFaction) {
		if (RegisteredFactions.ContainsKey(ofFaction)) {
			// Callers get a copy, so changing the list leaves the registry untouched. An unknown
			// faction yields an empty list, not null.
			return new List<REUnit>(RegisteredFactions[ofFaction].Values);
		}
		return new List<REUnit>();
	}
	
	public REUnit GetUnitById (int id) {
		if (RegisteredUnits.ContainsKey (id)) {
			return RegisteredUnits[id];
		}
		return null;
	}

	public void RegisterFaction (string theFaction) {
		if (!RegisteredFactions.ContainsKey (theFaction)) {
			RegisteredFactions.Add (theFaction, new Dictionary<int, REUnit>());
		}
	}

	public void RegisterUnit (REUnit o, int id) {
		if (RegisteredUnits.ContainsKey (id)) {
			RegisteredUnits[id] = o;
		} else {
			RegisteredUnits.Add(id, o);
		}
	}
	
	/// <summary>
	/// Only the faction table is touched. The unit is not added to RegisteredUnits.
	/// </summary>
	public void RegisterUnit (REUnit o, int id, string ofFaction) {
		if (!RegisteredFactions.ContainsKey (ofFaction)) {
			RegisterFaction (ofFaction);
		}
		
		if (RegisteredFactions[ofFaction].ContainsKey (id)) {
			RegisteredFactions[ofFaction][id] = o;
		} else {
			RegisteredFactions[ofFaction].Add(id, o);
		}
	}
	
	public void UnRegisterUnit (int id) {
		if (RegisteredUnits.ContainsKey (id)) {
			RegisteredUnits.Remove (id);
		}
	}
	
	public void UnRegisterUnit (int id, string ofFaction) {
		if (RegisteredFactions.ContainsKey (ofFaction)) {
			if (RegisteredFactions[ofFaction].ContainsKey(id)) {
				RegisteredFactions[ofFaction].Remove (id);
			}
		}
	}

}
