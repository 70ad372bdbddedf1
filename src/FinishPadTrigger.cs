using UnityEngine;
using System;

public class FinishPadTrigger : MonoBehaviour 
{
	/// <summary>
	/// Latches after the first player entry so completion fires once, even if the player collider
	/// enters again.
	/// </summary>
	private bool HasEnteredTrigger = false;
	
	/// <summary>
	/// When the player arrives at the end, we move them forward.
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnTriggerEnter(Collider obj) 
	{
		if (!HasEnteredTrigger && obj.gameObject.GetComponent<CEPlayer>() != null)
		{
			HasEnteredTrigger = true;
			// Uses the global player rather than the colliding object; both are expected to be the
			// same player.
			CritterEscape.Player.gameObject.AddComponent<MoveObjectForward>();
			Debug.Log("To Complete");
			CritterEscape.LevelCompleted();
		}
		
	}
}
