/*
 * Plays a random grab animation on start. The int Random.Range(1,4) picks index 1, 2 or 3, so the
 * empty entry is never used.
 */
using UnityEngine;

public class xmMajiRandomAnim : MonoBehaviour {
    public Animation anim;
    private string[] animsName = new string[] {string.Empty,"grab_1","grab_2","grab_3"};
	// Use this for initialization
	void Start () {
        anim.Play(animsName[Random.Range(1,4)]);
    
    }
}
