/*
 * Slides a text message in and out with two tweens. OutMessage sets the label, forces text scale 1
 * in chapter 5, and plays messageOut, then waits 30 seconds before playing messageIn.
 */
using UnityEngine;
using System.Collections;

public class xmGameMessage : MonoBehaviour {
    public dfTweenVector3 messageOut;
    public dfTweenVector3 messageIn;
    public dfLabel label ;

    public static xmGameMessage instance;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    IEnumerator OutMessage(string message)
    {
        label.Text = message;
        if (xmGameData.selectChapterNum == 5)
        {
            label.TextScale = 1f;
        }
        messageOut.Play();
        yield return new WaitForSeconds(30f);
        messageIn.Play();    
    }
}
