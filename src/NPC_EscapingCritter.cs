/*
 * Fleeing critter that runs to the object tagged FinishPoint and is removed when it gets there.
 * Each AI tick it clears or prunes its Assailants list. Then, while unencumbered and gameplay is
 * active, it runs at RunSpeed, using a scared run whenever any guard is chasing it, or stands
 * scared at its destination. Die, Burn, Melt and Slice each kill it only once, guarded by HasDied,
 * and destroy it two seconds later. Melt and Slice swap in a separate prefab model for the death.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPC_EscapingCritter : CECharacter
{
    /// <summary>
    /// Every animation clip this critter uses plays on this model's animation component.
    /// </summary>
    public GameObject       CachedModel;
    /// <summary>
    /// Burn tints this renderer; Melt and Slice hide it when they swap in a prefab.
    /// </summary>
    public Renderer         CachedCritterRenderer;

    public AudioClip        sDeath;
    public AudioClip        sBurned;
    public AudioClip        sSliced;
    public GameObject       MeltingCritterPrefab;
    public GameObject       SlicedCritterPrefab;


	public NPC_EscapingCritter() { }



    public override void OnInitialized()
    {
        base.OnInitialized();

        ObeysAnimationStates = false;
        // Team1 is the faction guardamatons search with GetNearestUnit, so this critter can become
        // a guard's target.
        SetFaction("Team1");
        ActivateAI( 0.2f );
        CachedModel.animation.Play( "idle" );

        Random.seed++;
        // Random shrink of up to 10 percent, drawn after the seed is bumped; a sizing of 0.05
        // gives a uniform scale of 0.95.
        float sizing = Random.Range( 0f, 0.1f );
        CachedModel.transform.localScale = new Vector3( 1f - sizing, 1f - sizing, 1f - sizing );
        
        // An object tagged FinishPoint must exist when the critter initializes.
        Vector3 destination = GameObject.FindGameObjectWithTag( "FinishPoint" ).transform.position;
        SetDestination( destination );
    }



    public override void OnWaypointReached()
    {
        base.OnWaypointReached();
    }

    public override void OnDestinationReached()
    {
        base.OnDestinationReached();
        // Reaching the finish removes the critter outright, with no death animation or sound.
        Destroy( gameObject );
    }



    public override void OnAITick()
    {
        base.OnAITick();



        if( CritterEscape.Player.StealthMode || CritterEscape.Player.DisguiseMode )
        {
            // Stealth or disguise empties the list so nobody counts as chasing. Otherwise only
            // entries for destroyed guards, which compare equal to null, are removed. They are
            // gathered first because a list can't be changed while it is being enumerated.
            Assailants.Clear();
        }
        else
        {
            List<CECharacter> DeadRemover = new List<CECharacter>();
            foreach( CECharacter foe in Assailants )
            {
                if( foe == null ) { DeadRemover.Add( foe ); }
            }
            foreach( CECharacter foe in DeadRemover ) { Assailants.Remove( foe ); }
        }

        if( Encumbered() == false && CritterEscape.GameplayActive )
        {
            if( AtDestination == false )
            {
                Speed = RunSpeed;
                // Speed was just set to RunSpeed, so this ratio is 1 and both run clips play at
                // normal rate.
                float animSpeedDampen = Speed / RunSpeed;
                CachedModel.animation[ "run" ].speed = animSpeedDampen;
                CachedModel.animation[ "scared_run" ].speed = animSpeedDampen;
                // Any entry in Assailants, meaning a guard has taken this critter as its target,
                // switches it to the scared run.
                if( Assailants.Count > 0 ) { CachedModel.animation.Play( "scared_run" ); }
                else { CachedModel.animation.Play( "run" ); }
            }
            else
            {
                Speed = 0;
                CachedModel.animation.Play( "scared_idle" );
            }
        }
    }



    public override void OnStatModified(string theStat, float byAmount)
    {
        base.OnStatModified(theStat, byAmount);
    }

    public override void OnDestroyed()
    {
        base.OnDestroyed();
    }

    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
    }

    public override void Die()
    {
        // HasDied makes repeat calls do nothing; the 2 s delay on Destroy gives the death
        // animation time to play.
        if( !HasDied )
        {
            CritterEscape.PlaySound( sDeath, Vector3.zero );
            HasDied = true;
            Speed = 0f;
            CachedModel.animation.Play( "death" );
            GameObject.Destroy( gameObject, 2f );
        }
    }

    public override void Burn()
    {
        base.Burn();
        if( !HasDied )
        {
            HasDied = true;
            Speed = 0f;
            // Burn darkens the existing material instead of swapping the model.
            CachedCritterRenderer.material.color = new Color( 0.2f, 0.2f, 0.2f, 1f );
            CachedModel.animation.Play( "burned" );
            CritterEscape.PlaySound( sBurned, Vector3.zero );
            GameObject.Destroy( gameObject, 2f );
        }
    }

    public override void Melt()
    {
        base.Melt();
        if( !HasDied )
        {
            HasDied = true;
            Speed = 0f;
            // The original renderer is hidden and the melting prefab takes its place at the same
            // position and scale. It is parented under CachedTransform so it moves with that
            // transform until the delayed Destroy.
            CachedCritterRenderer.enabled = false;

            // New critter created here so we can get the pieces to line up properly in a seamless skeleton hand-off.
            GameObject MeltedCritter = (GameObject)Instantiate( MeltingCritterPrefab );
            MeltedCritter.transform.position = CachedTransform.position;
            MeltedCritter.transform.localScale = CachedTransform.localScale;
            MeltedCritter.transform.parent = CachedTransform;

            // Clean up melted critter to get a seamless skeleton transition.
            Transform[] MCTransforms = MeltedCritter.GetComponentsInChildren<Transform>();
            // Each child transform named helmet has its renderer hidden.
            foreach( Transform MCT in MCTransforms )
            {
                if( MCT.name == "helmet" ) { MCT.renderer.enabled = false; }
            }

            CritterEscape.PlaySound( sDeath, Vector3.zero );
            GameObject.Destroy( gameObject, 2f );
        }
    }

    public override void Slice()
    {
        base.Slice();
        if( !HasDied )
        {
            HasDied = true;
            Speed = 0f;
            // Slice follows the same steps as Melt, using the sliced prefab and its own sound.
            CachedCritterRenderer.enabled = false;

            // New critter created here so we can get the pieces to line up properly in a seamless skeleton hand-off.
            GameObject SlicedCritter = (GameObject)Instantiate( SlicedCritterPrefab );
            SlicedCritter.transform.position = CachedTransform.position;
            SlicedCritter.transform.localScale = CachedTransform.localScale;
            SlicedCritter.transform.parent = CachedTransform;

            // Clean up sliced critter to get a seamless skeleton transition.
            Transform[] SCTransforms = SlicedCritter.GetComponentsInChildren<Transform>();
            foreach( Transform SCT in SCTransforms )
            {
                if( SCT.name == "helmet" ) { SCT.renderer.enabled = false; }
            }

            CritterEscape.PlaySound( sSliced, Vector3.zero );
            GameObject.Destroy( gameObject, 2f );
        }
    }
}
