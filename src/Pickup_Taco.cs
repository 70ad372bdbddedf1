/*
 * Collects a per-level hidden crystal, remembering in PlayerPrefs whether it was ever taken, under
 * a key built from the level number and the order in which pickups initialize. OnInitialized
 * builds that key and, if the key is already set, hides the flare and particle renderers and gives
 * the rest a crystal material. OnActivate then counts the crystal only on its first collection,
 * plays the sound and poof effect, and destroys the object.
 */
using UnityEngine;

public class Pickup_Taco : CEPickup {

	public GameObject poof;

	private int cid;
	private bool disabled = false;

	private bool alreadyAcquired;

	private string cname;

	/// <summary>
	/// Shared by every instance and incremented on each initialization, so a pickup's key depends
	/// on how many initialized before it; with level 3 and the third pickup, cname is "CL3C3".
	/// </summary>
	public static int scid = 0;

	public override void OnInitialized ()
	{
		base.OnInitialized ();

		scid++;
		cid = scid;

		cname = "CL" + xmGameData.selectLevelNum.ToString () + "C" + cid;


		if(PlayerPrefs.HasKey(cname) && PlayerPrefs.GetInt(cname)==1)
		{
			alreadyAcquired = true;
			Renderer[] rdrs = gameObject.GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rdrs)
			{
				if(r.gameObject.name=="Pickup_Flare_Plane")
					r.enabled = false;
				else if(r.gameObject.name=="Particle System")
					r.enabled = false;
				else
					r.material = Resources.Load("Materials/Unlit_Atlas_Crystal") as Material;
			}
		}
	}

	public override void OnActivate (GameObject source)
	{
		if(!disabled)
		{
			CEPlayer p = source.gameObject.GetComponent<CEPlayer>();

			if(p != null)
			{
				disabled = true;
				
				if(!alreadyAcquired)
				{
					CritterEscape.PlayerCrystalsEarned++;

					// currentCrystal holds a number as a string, so it is parsed, incremented and
					// written back: "4" becomes "5".
					xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 1).ToString();
					PlayerPrefs.SetInt(cname,1);
				}

				CritterEscape.PlaySound(sActivate, Vector3.zero, 0.5f);
				AddPoofEffect();

				CritterEscape.FoundHiddenItem = true;

				HUD.FoundCrystal();

				Destroy(gameObject);
			}
		}
	}

	void AddPoofEffect()
	{
		GameObject result = (GameObject) Instantiate(poof);
		
		// The poof is placed 2 units from the pickup along the direction toward the main camera.
		Vector3 dir = (Camera.mainCamera.transform.position - CachedTransform.position).normalized;
		result.transform.position = CachedTransform.position + dir *2f;
	}
}
