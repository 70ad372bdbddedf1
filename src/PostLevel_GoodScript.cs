/*
 * After the base hat setup, plays a random Score_Bad_ clip from 1 to 3, then cross-fades to the
 * bad idle after three seconds.
 */
using UnityEngine;
using System.Collections;

public class PostLevel_GoodScript : PostLevel_BaseScript 
{	
	public override void PlayIntro()
	{
		base.PlayIntro();
        Critter.animation.Play("Score_Bad_" + Random.Range(1, 4));
        StartCoroutine("PlayIdle");
	}

	IEnumerator PlayIdle()
	{
		yield return new WaitForSeconds(3);

        Critter.animation.CrossFade("idle_bad_1", 0.2f);
	}
}
