using UnityEngine;
using System.Collections;

public class StaticSphere : MonoBehaviour {

	private Transform CachedTransform;

	// Use this for initialization
	IEnumerator Start () {
		CachedTransform = transform;
		// Lives one second and spins 1000 degrees per second about Y until then.
		yield return new WaitForSeconds(1f);
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	private void Update () {
		CachedTransform.eulerAngles += new Vector3(0,1000,0) * Time.deltaTime; 
	}
}
