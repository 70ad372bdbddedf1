/*
 * Every 0.1 seconds while Owner is set, drops a footprint beside Owner, alternating sides.
 * Placement is skipped, but the timer keeps going, while the player's HulkMode or MightyMuckActive
 * flags are set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StealthFootprints : MonoBehaviour {
	
	public GameObject Footprint;
	[HideInInspector] public GameObject Owner;
	private List<GameObject> Footprints;
	private bool isLeft;

	// Use this for initialization
	private void Start () {
		Footprints = new List<GameObject>();
		LayPrint();
	}

	private void LayPrint () {
		if (Owner != null) {
			if (!CritterEscape.Player.HulkMode && 
			    !CritterEscape.Player.MightyMuckActive) {
				GameObject footprint = (GameObject)Instantiate(Footprint);
				// isLeft starts false and is flipped first, so the first print lands half a unit
				// to the left.
				isLeft = !isLeft;
				if (isLeft) {
					footprint.transform.position = Owner.transform.position + (Owner.transform.right * -0.5f);
				} else {
					footprint.transform.position = Owner.transform.position + (Owner.transform.right * 0.5f);
				}
				Vector3 theTarget = Owner.transform.eulerAngles;
				theTarget.y += 180;
				footprint.transform.eulerAngles = theTarget;
				// Destroyed prints compare equal to null in Unity, so they are pruned before each
				// add.
				Footprints.RemoveAll(f => f == null);
				Footprints.Add(footprint);
			}
			
			StartCoroutine(LayPrintDelay());
		}
	}

	private IEnumerator LayPrintDelay () {
		yield return new WaitForSeconds(0.1f);
		LayPrint();
	}

}
