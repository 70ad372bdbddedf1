/*
 * On wake, re-enables the Menu component on the object named "Ctrl" and destroys an object named
 * "GameInstance" if one exists.
 */
using UnityEngine;

public class MenuPlayer : MonoBehaviour {

    public Animator anim;

    void Awake()
    {
        if (!GameObject.Find("Ctrl").GetComponent<Menu>().enabled)
        {
            GameObject.Find("Ctrl").GetComponent<Menu>().enabled = true;
        }
        if (GameObject.Find("GameInstance") != null)
        {
            Destroy(GameObject.Find("GameInstance"));
        }
    }



    void Update()
    {
    }
}
