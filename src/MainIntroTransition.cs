/*
 * Loops an intro scene: it plays one of two critter animations at random, waits 3.5 seconds, plays
 * the guard animation, waits 5 seconds, then restarts the coroutine by name.
 */
using UnityEngine;
using System.Collections;

public class MainIntroTransition : MonoBehaviour
{
	public GameObject Critter1;
	
	public GameObject Critter2;
	
	public GameObject Guard;

    public GameObject Background;
	
	void Start() 
	{
        StartAnimationLoop();
	}
	
	void StartAnimationLoop()
	{
        StartCoroutine("AnimationLoop");

	}
	
	IEnumerator AnimationLoop()
	{
		// Integer Random.Range excludes the upper bound, so r is 0 or 1, and each value picks one
		// critter.
		int r = Random.Range(0,2);
		if(r == 1)
		{
            Critter1.animation.Play();
		}
		else
		{
            Critter2.animation.Play();
		}
		
		yield return new WaitForSeconds(3.5f);
		
		Guard.animation.Play();
		
		yield return new WaitForSeconds(5);
		
		StartAnimationLoop();
	}
}
