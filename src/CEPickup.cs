/*
 * Activates the pickup when a collider whose object has a CEPlayer enters its trigger.
 */
using UnityEngine;

public class CEPickup : REActor
{
	private void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponent<CEPlayer>() != null)
		{
			Activate(other.gameObject);
		}
	}
}
