using UnityEngine;

/// <summary>
/// Holds an id for a map entry.
/// </summary>
public class MapItem : MonoBehaviour {
	public int id;
	// Use this for initialization
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
