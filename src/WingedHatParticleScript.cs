/*
 * Turns a particle emitter on only while its owner is moving. Every 0.1 seconds it compares the
 * owner's position with the position from the last check. A missing owner switches emission off.
 */
using UnityEngine;
using System.Collections;

public class WingedHatParticleScript : MonoBehaviour 
{
	public ParticleEmitter emitter;
	public Transform Owner;
	Vector3 lastPosition;
	
	IEnumerator Start ()
    {
        // Because the first comparison is against the origin, an owner placed anywhere else emits
        // during the first interval.
        lastPosition = new Vector3(0,0,0);

		while (true)
		{
            if(Owner != null)
            {
                if(Owner.position != lastPosition)
                {
                    emitter.emit = true;
                }
                else
                {
                    emitter.emit = false;
                }

                lastPosition = Owner.position;
            }
            else
            {
                emitter.emit = false;
            }

            yield return new WaitForSeconds(0.1f);
		}
	}
}
