/*
 * Runs a timed loading sequence. It fades sprites "1", "2" and "3" in turn, then starts loading
 * the scene named in the static loadTo asynchronously, about ten seconds after Start (3+1+3+1+2).
 */
using UnityEngine;
using System.Collections;

public class xmtransLoading : MonoBehaviour {
    public dfSprite sprite;
    public dfTweenColor32 tweenHide;
    public dfTweenColor32 tweenShow;

    /// <summary>
    /// Static, so the caller must set it before this scene starts. Start reads it only at the end
    /// of the sequence.
    /// </summary>
    public static string loadTo;

	// Use this for initialization
	IEnumerator Start () {
        sprite.SpriteName = "1";
        tweenShow.Play();
        yield return new WaitForSeconds(3);
        tweenHide.Play();
        yield return new WaitForSeconds(1);
        sprite.SpriteName = "2";
        tweenShow.Play();
        yield return new WaitForSeconds(3);
        tweenHide.Play();
        yield return new WaitForSeconds(1);
        sprite.SpriteName = "3";
        tweenShow.Play();
        yield return new WaitForSeconds(2);
        Application.LoadLevelAsync(loadTo);
        
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
