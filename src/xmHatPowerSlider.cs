/*
 * Shows a hat timer that HatOn refills and restarts. SliderHat lowers the fill by 0.1/7.5 every
 * 0.1 s, emptying it in about 7.5 s, while the sprites stay visible until HatOff.
 */
using UnityEngine;
using System.Collections;

public class xmHatPowerSlider : MonoBehaviour {
	
	public dfSprite hatSprite;
	public dfSprite hatBackSprite;
	
	void Awake() {
		HatOff();
	}
	
	public void HatOn(){
		hatSprite.IsVisible = true;
		hatBackSprite.IsVisible = true;
		hatSprite.FillAmount =1f;
		StopCoroutine("SliderHat");
		StartCoroutine("SliderHat");
	}
	IEnumerator SliderHat(){
		float time = 7.5f;
		while(time >0f){
			time -= 0.1f;
			hatSprite.FillAmount = time / 7.5f;
			yield return new WaitForSeconds(0.1f);
		}	
	}
	
	public void HatOff(){
		hatSprite.IsVisible = false;
		hatBackSprite.IsVisible = false;
	}
	
}
