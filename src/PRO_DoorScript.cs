/*
 * Unity component that only carries a public IsEnabled flag.
 */
using UnityEngine;

public class PRO_DoorScript : MonoBehaviour
{
	public bool IsEnabled;
}
