/*
 * Spins thisT about its local up axis at a rate of 2 per second scaled by deltaTime, only after
 * CanRotate is called.
 */
using UnityEngine;

public class xmIdolRotate : MonoBehaviour {
    public bool canRotate;
    public Transform thisT;
    void Awake()
    {
        canRotate = false;
    }

    public void CanRotate()
    {
        canRotate = true;
    }

    void Update()
    {
        if (canRotate)
        {
            thisT.RotateAroundLocal(Vector3.up, 2f * Time.deltaTime);
        }
    }
}
