/*
 * After the base hat setup, plays a random Score_Good_ clip, then cross-fades to the good idle
 * once that clip has had time to play.
 */
using UnityEngine;
using System.Collections;

public class PostLevel_GreatScript : PostLevel_BaseScript 
{	
	/// <summary>
	/// Stores the chosen clip, 1 to 3, so that PlayIdle can wait 3 seconds after clip 2 and 2
	/// seconds after clips 1 and 3.
	/// </summary>
	private int introClip;

	public override void PlayIntro()
	{
		base.PlayIntro();
		
        introClip = Random.Range(1, 4);
        Critter.animation.Play("Score_Good_" + introClip);
		
		StartCoroutine("PlayIdle");
	}

	IEnumerator PlayIdle()
	{
        switch (introClip)
        {
            case 1:
                yield return new WaitForSeconds(2);
                break;
            case 2:
                yield return new WaitForSeconds(3);
                break;
            case 3:
                yield return new WaitForSeconds(2);
                break;
        }
        
        Critter.animation.CrossFade("idle_good_1", 0.2f);
	}
}
