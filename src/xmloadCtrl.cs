/*
 * Holds a static nextLevel name, and its Awake does nothing.
 */
using UnityEngine;


public class xmloadCtrl : MonoBehaviour {
    public static string nextLevel;
    void Awake()
    {


    }

}
