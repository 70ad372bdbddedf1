/*
 * Exposes an inspector-set array of transforms through a static instance claimed by the first
 * object to wake.
 */
using UnityEngine;

public class MenuRef : MonoBehaviour {
    public Transform[] points;
    public static MenuRef instance;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }


}
