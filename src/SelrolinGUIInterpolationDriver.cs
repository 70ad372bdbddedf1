/*
 * Component whose per-frame Update advances every running GUI interpolation.
 */
using UnityEngine;

public class SelrolinGUIInterpolationDriver : MonoBehaviour
{
	void Update()
	{
		SelrolinGUIInterpolation.Step();
	}
}
