/*
 * Rescued critter that follows the player. Each AI tick it matches the player's speed plus bonus,
 * takes the player's position as its destination, and picks run, scared run or idle animations
 * itself. It clears or prunes its Assailants list the same way the escaping critter does. Each of
 * its four death paths counts one lost critter, guarded by HasDied, and all are skipped while the
 * player's MightyMuck is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPC_RescuedCritter : CECharacter
{
    public GameObject       CachedModel;
    public Renderer         CachedCritterRenderer;

    public AudioClip        sSink;
    public AudioClip        sDeath;
    public AudioClip        sBurned;
    public AudioClip        sSliced;

    // This guy is specific.
    public GameObject       SlicedCritterPrefab;
    public GameObject       pZap;
    public Transform        ZapBone;



	public NPC_RescuedCritter() { }



    public override void OnInitialized()
    {
        base.OnInitialized();

        ObeysAnimationStates = false;
        // Team1 is the faction guardamatons search, so rescued critters can become targets.
        SetFaction("Team1");
        ActivateAI( 0.2f );
        CachedModel.animation.Play( "idle" );

        Random.seed++;
        float sizing = Random.Range( 0f, 0.1f );

        // The shared count is raised first, so the N-th rescued critter gets leeways of (N + 1) ×
        // 1.2: 2.4 for the first, 3.6 for the second and 4.8 for the third.
        CritterEscape.RescuedCritters++;
        WaypointLeeway = ( CritterEscape.RescuedCritters + 1 ) * 1.2f;
        CompletionLeeway = ( CritterEscape.RescuedCritters + 1 ) * 1.2f;
    }



    public override void OnWaypointReached()
    {
        base.OnWaypointReached();
    }

    public override void OnDestinationReached()
    {
        base.OnDestinationReached();
    }



    public override void OnAITick()
    {
        base.OnAITick();

        // Stealth or disguise empties the list. Otherwise only destroyed guards, which compare
        // equal to null, are removed, gathered first because the list can't change while it is
        // being enumerated.
        if( CritterEscape.Player.StealthMode || CritterEscape.Player.DisguiseMode )
        {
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

        RunSpeed = CritterEscape.Player.Speed + CritterEscape.Player.BonusSpeed; // To keep them speeding around with the player.

        if( Encumbered() == false && CritterEscape.GameplayActive )
        {
            // The destination is set again every tick because the player keeps moving.
            SetDestination( CritterEscape.Player.CachedTransform.position );

            if( AtDestination == false )
            {
                Speed = RunSpeed;
                // Speed was just set to RunSpeed, so this ratio is 1 and both run clips play at
                // normal rate.
                float animSpeedDampen = Speed / RunSpeed;
                CachedModel.animation[ "run" ].speed = animSpeedDampen;
                CachedModel.animation[ "scaredrun" ].speed = animSpeedDampen;
                if( Assailants.Count > 0 ) { CachedModel.animation.Play( "scaredrun" ); }
                else { CachedModel.animation.Play( "run" ); }
            }
            else
            {
                Speed = 0;
                CachedModel.animation.Play( "idle" );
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
        // MightyMuck makes rescued critters ignore every kind of death, and HasDied makes a repeat
        // call count no further loss.
        if( !HasDied && !CritterEscape.Player.MightyMuckActive )
        {
            CritterEscape.PlaySound( sDeath, Vector3.zero );
            HasDied = true; CritterEscape.LostCritters++;
            Speed = 0f;
            CachedModel.animation.Play( "death" );
            // Each death path removes the object after 2 s, giving its animation time to play.
            GameObject.Destroy( gameObject, 2f );
        }
    }

    public override void Burn()
    {
        base.Burn();
        if( !HasDied && !CritterEscape.Player.MightyMuckActive )
        {
                CritterEscape.LostCritters++;
            HasDied = true;
            Speed = 0f;
            CachedCritterRenderer.material.color = new Color( 0.2f, 0.2f, 0.2f, 1f );
            CachedModel.animation.Play( "burned" );
            CritterEscape.PlaySound( sBurned, Vector3.zero );
            GameObject.Destroy( gameObject, 2f );
        }
    }

    public override void Melt()
    {
        base.Melt();
        if( !HasDied && !CritterEscape.Player.MightyMuckActive  )
        {
            CritterEscape.LostCritters++;
            HasDied = true; 
            Speed = 0f;
            // Melt plays a sink animation, with its sound at 0.7 volume, instead of swapping in a
            // melted model.
            CachedModel.animation.Play( "sink" );
            CritterEscape.PlaySound( sSink, Vector3.zero, 0.7f );
            GameObject.Destroy( gameObject, 2f );
        }
    }

    public override void Slice()
    {
        base.Slice();
        if( !HasDied && !CritterEscape.Player.MightyMuckActive )
        {
                    CritterEscape.LostCritters++;
            HasDied = true;
            Speed = 0f;

                    // The zap effect copies ZapBone's position and rotation and is parented to it,
                    // so it follows the bone through the zapped animation.
                    GameObject zap = (GameObject)Instantiate( pZap );
                    zap.transform.position = ZapBone.position;
                    zap.transform.rotation = ZapBone.rotation;
                    zap.transform.parent = ZapBone;
                    CachedModel.animation.Play( "zapped" );
            CritterEscape.PlaySound( sSliced, Vector3.zero );
            GameObject.Destroy( gameObject, 2f );
        }
    }
}
