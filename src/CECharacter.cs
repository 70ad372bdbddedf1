/*
 * A character that adds a list of assailants and roaming waypoints to RECharacter. Burn, Melt and
 * Slice all end in the same delayed death: each waits one frame, then calls Die only if HasDied is
 * still false. The renderer helpers switch every renderer in an array on or off and do nothing for
 * a null array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CECharacter : RECharacter
{
	[HideInInspector] public List<CECharacter> Assailants = new List<CECharacter>();
	public List<Vector3> RoamingWaypoints = new List<Vector3>();

	public virtual void Burn ()
	{
		StartCoroutine(DieUnlessDead());
	}

	public virtual void Melt ()
	{
		StartCoroutine(DieUnlessDead());
	}

	public virtual void Slice ()
	{
		StartCoroutine(DieUnlessDead());
	}

	private IEnumerator DieUnlessDead ()
	{
		// The one-frame wait lets other effects from the same frame run before the HasDied check.
		yield return null;
		if (!HasDied)
		{
			Die();
		}
	}

	public void DisableRenderers (Renderer[] theRenderers)
	{
		if (theRenderers != null)
		{
			foreach (Renderer r in theRenderers)
			{
				r.enabled = false;
			}
		}
	}

	public void EnableRenderers (Renderer[] theRenderers)
	{
		if (theRenderers != null)
		{
			foreach (Renderer r in theRenderers)
			{
				r.enabled = true;
			}
		}
	}
}
