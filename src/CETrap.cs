/*
 * Hands colliders to the overridable OnTriggerCharacter hook, timed by whether the trap is active.
 * While inactive it remembers colliders that enter and forgets ones that leave. On the first frame
 * it is active, it hands every collider still inside to the hook and clears the list. A coroutine
 * started by StartActivationTimer calls Activate(null) every ActivationDelay seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CETrap : REActor
{
    public bool AffectsPlayer;
    public bool AffectsEnemies;
    public Collider CurrentObject;

    public float ActivationDelay;
    public List<Collider> ResidingColliders;

	public CETrap() { }

    public virtual void OnTriggerCharacter( Collider obj ) { }

    public void StartActivationTimer() { LoopActivationTimer(); }
    public void StartActivationTimer( float delay ) { ActivationDelay = delay; LoopActivationTimer(); }

    void LoopActivationTimer() { StartCoroutine( ActivationTimer() ); }

    /// <summary>
    /// Waits, activates, then starts a fresh coroutine, so once started the timer keeps repeating;
    /// a delay of 2 fires at 2 s, 4 s, 6 s and so on.
    /// </summary>
    IEnumerator ActivationTimer()
    {
        yield return new WaitForSeconds( ActivationDelay );
        Activate( null );
        LoopActivationTimer();
    }

    void OnTriggerEnter(Collider obj)
    {
        if( IsActive ) { OnTriggerCharacter( obj ); }
        else
        {
            if( !ResidingColliders.Contains( obj ) ) { ResidingColliders.Add( obj ); }
        }
    }

    void OnTriggerExit(Collider obj)
    {
        if( ResidingColliders.Contains( obj ) ) { ResidingColliders.Remove( obj ); }
    }

    public override void OnActivate(GameObject source) { }



    public override void OnInitialized()
    {
        base.OnInitialized();
        ResidingColliders = new List<Collider>();
    }

    public override void OnDestroyed()
    {
        base.OnDestroyed();
    }

    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
        if( IsActive )
        {
            if( ResidingColliders.Count > 0 )
            {
                Debug.Log( "Clearing colliders" );
                foreach( Collider c in ResidingColliders ) { OnTriggerCharacter( c ); }
                // Clearing after the loop stops colliders that stay inside from being handed over
                // again next frame; colliders that enter later reach the hook through
                // OnTriggerEnter.
                ResidingColliders.Clear();
            }
        }
    }
}
