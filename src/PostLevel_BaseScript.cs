/*
 * Base for the post-level screens, where the critter reacts to the player's choices. PlayIntro
 * puts the active hat on the critter, and subclasses add their score animation after it. The
 * retry, continue and main buttons cross-fade to an exit clip and set isExiting. The spin methods
 * share isSpinning with PlayAnnoyedIdle, so a new spin is ignored until the current one finishes.
 */
using UnityEngine;
using System.Collections;

public class PostLevel_BaseScript : MonoBehaviour 
{	
	public GameObject Critter;

	public GameObject Background;

	public GameObject Helmet;
	
	public Renderer CritterRenderer;
	
	/// <summary>
	/// Once set, this stays true for the rest of this component's life, so a spin that ends after
	/// an exit clip starts does not cut it off with the annoyed clip.
	/// </summary>
	bool isExiting = false;
	
	/// <summary>
	/// PlayAnnoyedIdle sets this before its first yield, so it is already true when StartCoroutine
	/// returns. Taps within the next two seconds are dropped.
	/// </summary>
	bool isSpinning = false;
	
	/// <summary>
	/// Overrides should call the base first, so the hat is swapped before their own animation
	/// starts.
	/// </summary>
	public virtual void PlayIntro()
	{
		SetHat ();
	}

	public void PlayReload()
	{
        Critter.animation.CrossFade("retry", 0.5f);
        isExiting = true;
	}

	public void PlayNext()
	{
        Critter.animation.CrossFade("continue", 0.5f);
        isExiting = true;
	}

	public void PlayMain()
	{
        Critter.animation.CrossFade("wave", 0.5f);
        isExiting = true;
	}

	public void SpinRight()
	{
		if(isSpinning)
		{
			return;
		}
		
        Critter.animation.CrossFade("spin_right", 0.1f);
        StartCoroutine("PlayAnnoyedIdle");
	}
	
	public void SpinLeft()
	{		
		if(isSpinning)
		{
			return;
		}
		
        Critter.animation.CrossFade("spin_left", 0.1f);
        StartCoroutine("PlayAnnoyedIdle");
	}

	/// <summary>
	/// Runs the spin for one second and then fades to the annoyed clip, unless an exit clip has
	/// started. It keeps spins blocked for one more second, two seconds in all.
	/// </summary>
	IEnumerator PlayAnnoyedIdle()
	{ 
		isSpinning = true;
		
		yield return new WaitForSeconds(1);
		
		if(!isExiting)
		{
            Critter.animation.CrossFade("annoyed", 1);
		}

		yield return new WaitForSeconds(1);
		
		isSpinning = false;
	}

	/// <summary>
	/// The hat comes from the global CritterEscape.ActiveHat. Any name not listed, including null,
	/// leaves the current helmet unchanged.
	/// </summary>
	private void SetHat()
	{
		//Set the hat on the character
		switch (CritterEscape.ActiveHat)
		{
		case "Clown":
			SwitchHats("Hats/tally_hat_clown_prefab");
			break;
		case "Cowboy":
			SwitchHats("Hats/tally_hat_cowboy_prefab");
			break;
		case "Fire":
			SwitchHats("Hats/tally_hat_fire_prefab");
			break;
		case "Fruit":
			SwitchHats("Hats/tally_hat_fruit_prefab");
			break;
		case "Hazmat":
			SwitchHats("Hats/tally_hat_hazmat_prefab");
			//Apply the custom shader so the lens is see through
			CritterRenderer.material = Resources.Load("Hats/Materials/tally_hat_hazmat_crittermat") as Material;
			break;
		case "Headphones":
			SwitchHats("Hats/tally_hat_headphones_prefab");
			break;
		case "Kilowatt":
			SwitchHats("Hats/tally_hat_kilowatt_prefab");
			break;
		case "Nerd":
			SwitchHats("Hats/tally_hat_nerd_prefab");
			break;
		case "Ninja":
			SwitchHats("Hats/tally_hat_ninja_prefab");
			//Apply the custom shader so the lenses are see through
			CritterRenderer.material = Resources.Load("Hats/Materials/tally_hat_ninja_mat") as Material;
			break;
		case "Tophat":
			SwitchHats("Hats/tally_hat_tophat_prefab");
			break;
		case "Viking":
			SwitchHats("Hats/tally_hat_viking_prefab");
			break;
		case "Winged":
			SwitchHats("Hats/tally_hat_winged_prefab");
			break;
		case "Ninjette":
			SwitchHats("Hats/tally_hat_ninjette_prefab");
			break;
		case "Brutus":
			SwitchHats("Hats/tally_hat_brutus_prefab");
			break;
		case "Santa":
			SwitchHats("Hats/tally_hat_santa_prefab");
			break;
		case "Pirate":
			SwitchHats("Hats/tally_hat_pirate_prefab");
			break;
		case "Goggles":
			SwitchHats("Hats/tally_hat_nvg_prefab");
			break;
		default:
			break;
		}
	}

	//Destroy the current hat and replace it with the new one from the references folder
	private void SwitchHats(string path)
	{
		// If the loaded asset does not instantiate as a GameObject, the old helmet is kept. A new
		// helmet takes the old one's position, rotation, parent and name, so it fills the same
		// slot in the hierarchy.
		if(Helmet != null)
		{
			//Load the new prefab in
			GameObject newHelmet = Instantiate(Resources.Load(path)) as GameObject;

            if(newHelmet != null)
            {
                newHelmet.transform.position = Helmet.transform.position;
                newHelmet.transform.rotation = Helmet.transform.rotation;
                newHelmet.transform.parent = Helmet.transform.parent;
                newHelmet.name = Helmet.name;

				//Remove the old pref
                Destroy(Helmet.gameObject);
				// Helmet now points at the new object, so a later call replaces this one.
				Helmet = newHelmet;
            }
		}
	}
}
