/*
 * Each frame it turns this object to face the same direction as the camera object named _GameCam,
 * so text drawn in world space stays readable.
 */
using UnityEngine;

public class xmToCamText : MonoBehaviour {
    public Transform target;

    public bool liveUpdate; 

    private Transform thisT;
    private Transform camT;

    void Awake()
    {
        thisT = transform;
        // This fails in Awake if no object named _GameCam exists when this component wakes.
        camT = GameObject.Find("_GameCam").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (liveUpdate || Application.isPlaying)
        {
            updatePosition3D();
        }
    }

    private void updatePosition3D()
    {
        // Copying the camera's forward vector, instead of aiming at the camera's position, keeps
        // every such label parallel to the view plane.
        thisT.rotation = Quaternion.LookRotation(camT.forward);
    }
}
