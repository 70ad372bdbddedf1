/*
 * Hidden crystals stay invisible and can't be collided with until the static goggle broadcasts
 * reveal them. OnInitialized destroys pickups whose PlayerPrefs key is already set; it hides and
 * registers the rest in GTacos. CrystalGogglesActivated and CrystalGogglesDeactivated walk that
 * list to show or hide each one, and showing also plays a grow-and-spin intro. Collecting one
 * saves its key, counts the crystal and runs Pop, which enlarges and spins it, takes it out of
 * GTacos and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pickup_TacoG : CEPickup {

	public GameObject poof;

	private int cid;
	public bool disabled = false;

	private string cname;

	/// <summary>
	/// Holds only uncollected pickups; Pop removes an entry before destroying it, and the broadcast
	/// loops skip null entries.
	/// </summary>
	public static List<Pickup_TacoG> GTacos = new List<Pickup_TacoG> ();

	public static int scid = 0;

	public static void CrystalGogglesActivated()
	{
		foreach(Pickup_TacoG t in GTacos)
		{
			if(t != null)
				t.OnCrystalGogglesActivated ();
		}
	}

	public static void CrystalGogglesDeactivated()
	{
		foreach(Pickup_TacoG t in GTacos)
		{
			if(t != null)
				t.OnCrystalGogglesDeactivated ();
		}
	}

	public void OnCrystalGogglesActivated()
	{
		Renderer[] rdrs = gameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rdrs)
		{
			r.enabled = true;
		}
		if(CachedCollider != null)
			CachedCollider.enabled = true;
		
		StartCoroutine (CrystalIntro ());
	}
	
	public void OnCrystalGogglesDeactivated()
	{
		Renderer[] rdrs = gameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rdrs)
		{
			r.enabled = false;
		}
		CachedCollider.enabled = false;
	}

	public override void OnInitialized ()
	{
		base.OnInitialized ();
		
		scid++;
		cid = scid;

		// Prefixed "PL" and using CritterEscape.CurrentLevel; level 2 and the first pickup gives
		// "PL2C1".
		cname = "PL" + CritterEscape.CurrentLevel.ToString () + "C" + cid;

		if(PlayerPrefs.HasKey(cname) && PlayerPrefs.GetInt(cname)==1)
			Destroy (gameObject);
		else
		{
			Renderer[] rdrs = gameObject.GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rdrs)
			{
				r.enabled = false;
			}
			// Renderers and collider stay off, so the player can't see or collect it until the
			// goggles switch them on.
			CachedCollider.enabled = false;


			GTacos.Add (this);
		}
	}

	public override void OnActivate (GameObject source)
	{
		if(!disabled)
		{
			CEPlayer p = source.gameObject.GetComponent<CEPlayer>();
			
			if(p != null)
			{
				// Set before Pop starts, so triggers during the growing animation don't save or
				// count the crystal again.
				disabled = true;
				PlayerPrefs.SetInt(cname,1);
				CritterEscape.TrackEvent("Total Stealth Crystals Collected", true);

				CritterEscape.PlayerCrystalsEarned++;

				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);


				StartCoroutine(Pop());
			}
		}
	}

	IEnumerator Pop()
	{
		AddPoofEffect ();
		
		// Each axis grows by 2 per second while the pickup spins 1080 degrees per second, three
		// turns; from scale 1 it reaches 1.5 after about 0.25 s.
		while (CachedTransform.localScale.x<1.5f) 
		{
			CachedTransform.localScale = new Vector3 (CachedTransform.localScale.x + (Time.deltaTime * 2), 
			                                          CachedTransform.localScale.y + (Time.deltaTime * 2), 
			                                          CachedTransform.localScale.z + (Time.deltaTime * 2));
			CachedTransform.localEulerAngles += new Vector3(0, Time.deltaTime * 1080, 0);
			
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForEndOfFrame();

		if(GTacos.Contains(this))
			GTacos.Remove(this);

		Destroy (gameObject);
	}

	IEnumerator CrystalIntro()
	{
		// Starting from zero, reaching scale 1 at 2 per second takes about 0.5 s, spinning one and
		// a half turns.
		CachedTransform.localScale = Vector3.zero;
		
		while (CachedTransform.localScale.x<1f) 
		{
			CachedTransform.localScale = new Vector3 (CachedTransform.localScale.x + (Time.deltaTime * 2), 
			                                          CachedTransform.localScale.y + (Time.deltaTime * 2), 
			                                         CachedTransform.localScale.z + (Time.deltaTime * 2));
			CachedTransform.localEulerAngles += new Vector3(0, Time.deltaTime * 1080, 0);
			
			yield return new WaitForEndOfFrame();
		}
	}

	void AddPoofEffect()
	{
		GameObject result = (GameObject) Instantiate(poof);
		
		Vector3 dir = (Camera.mainCamera.transform.position - CachedTransform.position).normalized;
		result.transform.position = CachedTransform.position + dir *2f;
	}
}
