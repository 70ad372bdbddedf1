using UnityEngine;

/// <summary>
/// Empty MonoBehaviour. Attaching it has no effect on the object.
/// </summary>
public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
