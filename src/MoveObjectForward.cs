/*
 * Pushes the object along its own forward axis at 17 units per second through its
 * CharacterController each frame, doing nothing without one.
 */
using UnityEngine;

public class MoveObjectForward : MonoBehaviour
{
	// Fields
	
	#region Fields
	
	// Private
	
	private Transform CachedTransform;
	
	private CharacterController CC;
	
	#endregion
	
	private void Start()
	{
		CachedTransform = gameObject.transform;
		
		CC = gameObject.GetComponent<CharacterController>();
	}
	
	private void Update()
	{
		if (CC != null && CachedTransform != null)
		{
			CC.Move(CachedTransform.forward * Time.deltaTime * 17);
		}
	}
}
