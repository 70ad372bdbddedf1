/*
 * The first activation of a trail marker plays its sound; if a player triggered it, the marker
 * destroys its linked Children and then either destroys itself or, as the prologue completion
 * marker, runs HoldItUp. HoldItUp records the prologue crystal in PlayerPrefs once, ends gameplay,
 * plays the player's hold-up animation with a particle and hides the marker's mesh. Three seconds
 * later it advances and saves the training counter and completes the prologue level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrailMarkerScript : CEPickup {

	public List<GameObject> Children;
	private bool HasActivated = false;
	public bool IsPrologueCompletionMarker = false;
	public Transform HoldUpTarget;
	public GameObject GrabParticle;

	public override void OnActivate (GameObject source)
	{
			if(!HasActivated)
		{
			// Set before the player check, so a first activation by a non-player still uses up the
			// marker.
			HasActivated = true;
			
			if(sActivate != null)
				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);
			
			
			CEPlayer p = source.gameObject.GetComponent<CEPlayer>();
			if(p != null)
			{
				foreach(GameObject g in Children)
				{
					Destroy (g);
				}
				if(IsPrologueCompletionMarker)
				{
					// Started by name.
					StartCoroutine ("HoldItUp");
				}
				else
				{
					Destroy (gameObject);
				}
			}
		}
	}
	
	IEnumerator HoldItUp()
	{
		string nm = "CLP" + CritterEscape.CurrentPrologueLevel.ToString();

		if(PlayerPrefs.HasKey(nm) && PlayerPrefs.GetInt(nm)==1)
		{
			Debug.Log("Crystal["+nm+"]: already acquired.");
		}
		else
		{
			PlayerPrefs.SetInt(nm,1);

			// The same string-number increment as the other crystal pickups; it happens only when
			// the prologue key was not yet set.
			xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 1).ToString();

			Debug.Log("Crystal["+nm+"]: Acquired!");
		}
		
		
		CritterEscape.GameplayEnded = true;
		CritterEscape.GameplayActive = false;
		
		GameObject prt = (GameObject) Instantiate(GrabParticle);
		Vector3 dir = (Camera.mainCamera.transform.position - HoldUpTarget.position).normalized;
		prt.transform.position = HoldUpTarget.position + dir *2f;
		// Parented to HoldUpTarget so the particle follows it during the animation.
		prt.transform.parent = HoldUpTarget;
		
		CritterEscape.Player.DoTriforceAnim(HoldUpTarget);
		
		PrologueHUD.DisableActiveTooltip ();
		
		MeshRenderer mr = gameObject.GetComponentInChildren(typeof(MeshRenderer))as MeshRenderer;
		
		if(mr != null)
			mr.enabled = false;
		
		// The training counter and level completion run only after this three-second wait.
		yield return new WaitForSeconds (3);
		Debug.Log("Training Num ++");
		xmStartTabPanel.trainingNum ++ ;
		PlayerPrefs.SetInt("TrainingNum", xmStartTabPanel.trainingNum);
		CritterEscape.PrologueLevelCompleted ();
	}
}
