/*
 * A crystal pickup that is collected when a player touches it or, each frame, once the player
 * comes within 4 units; nothing is saved to PlayerPrefs. Either path sets disabled, counts the
 * crystal, plays the sound and runs Pop. StartDelay blocks both paths for a quarter second, and
 * Pop grows and spins the pickup before destroying its parent object.
 */
using UnityEngine;
using System.Collections;

public class Pickup_TacoR : CEPickup {

	public bool disabled = false;

	public override void OnInitialized ()
	{
		base.OnInitialized ();
	}
	
	public override void OnActivate (GameObject source)
	{
		if(!disabled)
		{
			CEPlayer p = source.gameObject.GetComponent<CEPlayer>();
			
			if(p != null)
			{
				disabled = true;
				
				CritterEscape.PlayerCrystalsEarned++;
				
				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);
				
				
				StartCoroutine(Pop());
			}
		}
	}

	/// <summary>
	/// Sets disabled at once and lets HandleDelay clear it after 0.25 s, so during that window
	/// neither touch nor proximity collects the pickup.
	/// </summary>
	public void StartDelay()
	{
		disabled = true;
		StartCoroutine (HandleDelay ());
	}

	IEnumerator HandleDelay()
	{
		yield return new WaitForSeconds (0.25f);
		disabled = false;
	}

	public override void OnEnterFrame ()
	{
		if (!disabled) 
		{
			// Squared distance is compared with 16 to avoid a square root; 16 corresponds to 4
			// world units.
			float distSq = (CritterEscape.Player.CachedTransform.position - CachedTransform.position).sqrMagnitude;
			
			if(distSq<16)
			{
				disabled = true;
				
				CritterEscape.PlayerCrystalsEarned++;
				
				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);
				
				
				StartCoroutine(Pop());
			}

		}

	}

	void MoveToObject(Transform t)
	{
		Vector3 dirToObject = (CachedTransform.position - t.position).normalized;
		CachedTransform.position -= dirToObject * Time.deltaTime * 15;
	}
	
	IEnumerator Pop()
	{
		while (CachedTransform.localScale.x<1.5f) 
		{
			CachedTransform.localScale = new Vector3 (CachedTransform.localScale.x + (Time.deltaTime * 2), 
			                                          CachedTransform.localScale.y + (Time.deltaTime * 2), 
			                                          CachedTransform.localScale.z + (Time.deltaTime * 2));
			CachedTransform.localEulerAngles += new Vector3(0, Time.deltaTime * 1080, 0);
			
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForEndOfFrame();
		
		// Destroys the parent object, not this one, so the pickup needs a parent transform.
		Destroy (CachedTransform.parent.gameObject);
	}
}
