/*
 * Destroys its own GameObject half a second after it starts.
 */
using UnityEngine;
using System.Collections;

public class StealthFootprint : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(Die());
	}

	private IEnumerator Die () {
		yield return new WaitForSeconds(0.5f);
		Destroy (gameObject);
	}

}
