/*
 * Instantiates the xmGameUI prefab from Resources when the scene starts.
 */
using UnityEngine;

public class TestGameUI : MonoBehaviour {
    void Start()
    {
        Instantiate(Resources.Load("xmGameUI"));
    }
}
