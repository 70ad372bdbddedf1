using UnityEngine;

/// <summary>
/// Holds the Background renderer for the loading scene; Start does nothing.
/// </summary>
public class LoadingScreenController : MonoBehaviour {

	public Renderer Background;
	

	// Use this for initialization
	void Start () {
	
	}
}
