/*
 * Drives the player's critter. On each AI tick it turns touch drags, WASD or arrow keys, or a
 * drawn line path into destinations, speed modifiers and animation states. Timed powers (gaseous,
 * lightning, disguise, ghost, crystal hulk) run as coroutines started by name. They set shared
 * flags such as StealthMode, DisguiseMode, HulkMode and BonusSpeed, then flash colours, hat or
 * scale as they wind down. Lightning, disguise, ghost and hulk also have Infini variants that set
 * a flag the matching timed activation checks, so later pickups of that kind are ignored.
 * OnInitialized must run first: it caches the shaders, selects the model from
 * xmGameData.selectPlayerId, registers itself as CritterEscape.Player and starts the footstep
 * loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The movement and animation code here reads base members such as Speed, SpeedMod, RunSpeed,
/// Assailants, AtDestination and CachedTransform on every tick.
/// </summary>
public class CEPlayer : CECharacter
{
    //enum for animaton states
    public enum AnimationStates
    {
        /// <summary>
        /// SetAnimation branches on IDLE, RUN and DEATH; the MightyMuck and hulk blocks handle only
        /// IDLE and RUN.
        /// </summary>
        IDLE,
        RUN,
        WALK,
        ATTACK,
        DEATH
    }
	/// <summary>
	/// Cleared when the AI reaches its destination. While it is true, the end of OnAITick skips the
	/// forced stop on ticks with no movement input.
	/// </summary>
	private bool Focused;
	
	/// <summary>
	/// Doubled to 48 while lightning runs and set to 55 by mighty muck; the Lightning coroutine
	/// restores 24 when it expires.
	/// </summary>
	public float AttackRange = 24;
    //Enables controls - used for navigation
    private bool ControlsDisabled;

    //the main model for the critter
    public GameObject currentPlayer;
    /// <summary>
    /// Indexed by player id. SelectPlayer's loop starts at 1, so players[0] is never switched on or
    /// off there.
    /// </summary>
    public GameObject[] players;
    /// <summary>
    /// Indexed by xmGameData.selectPlayerId; SetMaterialColor and SplatterSequence only touch the
    /// selected entry.
    /// </summary>
    public SkinnedMeshRenderer[] materials;
    /// <summary>
    /// Per-player crystal renderers, indexed like players. OnInitialized and SelectPlayer hide
    /// them, and the triforce animations show the selected one.
    /// </summary>
    public SkinnedMeshRenderer[] crystalMats;
    /// <summary>
    /// Hidden in OnInitialized and shown only by ActivateMightyMuck.
    /// </summary>
    public SkinnedMeshRenderer pifengMat;

    //regular hulk mode
    [HideInInspector]
    public bool HulkMode;
    //used to activate critter invisibilty
    [HideInInspector]
    public bool StealthMode;
    //used to activate the welk disguise
    [HideInInspector]
    public bool DisguiseMode;
    //used to activate aggas gaseous mode
    [HideInInspector]
    public bool GaseousMode;


    // used for Ninja hat 
    public float BoostSpeed;

    /// <summary>
    /// Added to Speed wherever movement distance, run animation speed and footstep timing are
    /// computed. It is 13 during lightning and 17 under mighty muck. When lightning expires it
    /// drops to 0, or to xmGameData.shiTouAddSpeed for player 4.
    /// </summary>
    [HideInInspector]
    public float BonusSpeed;
    //base color of the renderer
    private Color DefaultColor;
    //in between color 
    private Color BaseColor;
    //color for gaseous mode
    private Color GaseousColor;
    //color for stealth mode
    private Color GhostColor;
    //the length of time the ghost effect should last
    private float GhostTime;
    //used in time value to see how far along the timer we are
    private float GhostTimeCurrent;

    //cached critter models
    private GameObject CachedCritterModel;
    private GameObject CachedHulkModel;
    private GameObject CachedMightyMuckModel;
    private GameObject CachedTiantianModel;
    //cached renderers - used for disabling and enabling renderers
    public Renderer[] CachedCritterRenderers;
    private Renderer[] CachedHulkRenderers;
    private Renderer[] CachedMightyMuckRenderers;
    //gaseous object
    private GameObject GaseousParticle;
    //stealth footprints
    private GameObject StealthPrints;
    //trail object
    private TrailRenderer DashTrail;

    //Bone where the triforce should be attached
    public Transform TriforceBone;

    //effect for hulk mode attack
    public GameObject pHulkHit;
    //effect for gaseous
    public GameObject pGaseous;
    //effect for electric/plasma effect
    public GameObject pZap;
    //bone to attach the zap to
    public Transform ZapBone;

    // these variables are for audio purposes
    public AudioClip sFootstep1;
    public AudioClip sFootstep2;
    public AudioClip sFootstep3;
    public AudioClip sFootstep4;
    public AudioClip sFootstep5;

    public AudioClip sHulkStep1;
    public AudioClip sHulkStep2;
    /// <summary>
    /// Each death sequence plays one clip: sDeath on capture, sBurned, sSink on melt, sSliced, and
    /// sSmashed on splatter.
    /// </summary>
    public AudioClip sDeath;
    public AudioClip sBurned;
    public AudioClip sSliced;
    public AudioClip sSmashed;
    public AudioClip sSink;

    /// <summary>
    /// Flipped before every hulk footstep so sHulkStep1 and sHulkStep2 alternate.
    /// </summary>
    private bool isHulkStep1;

    /// <summary>
    /// Set by the death sequences before SetAnimation(DEATH), which checks them in the order
    /// melted, burned, sliced to pick the sink, burned or zapped clip.
    /// </summary>
    private bool WasBurned;
    private bool WasMelted;
    private bool WasSliced;

	/// <summary>
	/// Once an Infini flag is set, the matching timed Activate method returns without effect;
	/// nothing in this class clears these flags.
	/// </summary>
	private bool InfiniLightningActive;
	private bool InfiniWelkUniformActive = false;
	private bool InfiniGhostActive = false;
	private bool InfiniHulkActive = false;
	
	/// <summary>
	/// Set only by ActivateMightyMuck. It blocks timed lightning, disguise and full crystal power,
	/// swaps in the superidle and superfly clips, and ends the footstep loop on its next check.
	/// </summary>
	public bool MightyMuckActive;
	
    //these are the prefabs for the animals that are affected by morgie//
    public GameObject MeltingCritterPrefab;
    public GameObject SlicedCritterPrefab;
    public GameObject CritterSplatPrefab;

    /// <summary>
    /// Hidden by DoTriforceAnim and ActivateDoTriforceAnimTemp when mighty muck is active.
    /// </summary>
    public Renderer WelkHat;
    /// <summary>
    /// SwitchHats replaces this object entirely and refreshes HelmetRenderers to match.
    /// </summary>
    public GameObject Helmet;
    public Renderer[] HelmetRenderers;

    //this allows players to grab clues
    [HideInInspector]
    public bool WantsToGrab;
    /// <summary>
    /// True for 0.6 s while GrabTimer runs. During that time SetAnimation skips its general switch
    /// and SetWantsToGrab leaves WantsToGrab alone.
    /// </summary>
    private bool IsGrabbing;
    /// <summary>
    /// Set by the triforce animations, and SetAnimation does nothing while it is true. Only
    /// ActivateDoTriforceAnimTemp clears it again.
    /// </summary>
    private bool IsFrozen;
    
    /// <summary>
    /// Until the first movement input sets this, OnEnterFrame keeps resetting the level start time,
    /// so the level clock starts at the first move.
    /// </summary>
    private bool hasMoved = false;
    /// <summary>
    /// Grows only in the free-movement branch of AdvanceTowardPoint and is reported to TrackEvent
    /// in OnDestroyed.
    /// </summary>
    private float DistanceTraveled;

    /// <summary>
    /// True while a Lightning coroutine or infinite lightning is active; ActivateLightning uses it
    /// to stop the old coroutine before starting a new one.
    /// </summary>
    private bool Speeding;

    /// <summary>
    /// Counts consecutive idle AI ticks. At the sixth such tick AtDestination is forced true, so
    /// path following can move on to the next node.
    /// </summary>
    private int IdleCounter;
    
    //shader for critter
    private Shader UnlitShader;
    //shader for critter in stealth
    private Shader UnlitAlphaShader;

    //critter renderer
    public Renderer PrimaryCritterRenderer;
    //critter base material - can be accessed from other critters
    public Material BaseCritterMaterial;
    
    // for line path drawing
	public int CurrentLinePathIndex;
	/// <summary>
	/// Set when one node remains in the drawn path. The arrival after that removes the last node,
	/// so the critter stops there.
	/// </summary>
	public bool OnLastNode = false;

    /// <summary>
    /// Lets the first ActivateHat call skip removing a previous hat, along with the Winged speed
    /// adjustment that goes with it.
    /// </summary>
    private bool FirstHatLoad = true;



    //initializes the game object
	public override void OnInitialized()
	{ 
		base.OnInitialized();
		
		//tells the AI to never fall asleep
		ObeysAnimationStates = false;
		
		//singleton for easier access throughout level
		CritterEscape.Player = this;
		
        // SetMaterialColor switches between these two shaders by colour alpha, so it depends on
        // this lookup having run.
        UnlitShader = Shader.Find("Selrolin/UnlitColoredTexture");
        UnlitAlphaShader = Shader.Find("Selrolin/Simple_UnlitColoredTexture_Trans");

		DistanceTraveled = 0;
		
		//add faction that the critter is in- faction should be updated based on character
		SetFaction("Team1");

        //activate the AI
		ActivateAI(0.03f);

        // SelectPlayer may overwrite CritterEscape.ActiveHat and change Speed before ActivateHat
        // reads ActiveHat at the end of this method.
        SelectPlayer(xmGameData.selectPlayerId);
		
        //disable morgie's hat
        pifengMat.enabled = false;
        // Starts at 1, matching SelectPlayer's loop, so crystalMats[0] keeps its state.
        for (int i = 1; i < crystalMats.Length; i++)
        {
            crystalMats[i].enabled = false;
        }
		
		//set animations to idle
		SetAnimation(AnimationStates.IDLE);

       //this enables us to check if a critter is in a hole
       IgnoreSleepTimer = true;

       //turn hat off until activated
       HatOff();

       // BaseColor is the colour the ghost and gaseous flashes return to. Gaseous moves it to
       // GaseousColor and resets it to DefaultColor afterwards.
       DefaultColor = Color.white;
        BaseColor = Color.white;

        //initialize the colors
        GaseousColor = new Color(0.455f, 0.673f, 0.098f, 1);
        // Alpha 0.15 is not 1, so SetMaterialColor applies this colour through the alpha shader's
        // _MyColor property.
        GhostColor = new Color(5, 5, 5, 0.15f);

        //initialize the time for how long the ghost should last
        GhostTime = 5;

		// With ContinueMoving cleared, the touch branch of OnAITick waits for a held mouse button.
		// The camera follows the critter except in path-drawing mode.
		CritterEscape.ContinueMoving = false;
		if(CritterEscape.ControlScheme != CritterEscape.ControlSchemes.PathDrawing)
			Camera.mainCamera.GetComponent<CameraController>().SetTarget(CachedTransform);

		// In chapter 6 the helmet starts hidden.
		if(CritterEscape.CurrentChapter == 6 && Helmet != null)
        {
            DisableRenderers(HelmetRenderers);
        }
		
		//step sound go
		StartCoroutine("FootstepsRoutine");

		// This is the first ActivateHat call, so FirstHatLoad is still true and no previous hat is
		// taken off.
		ActivateHat(CritterEscape.ActiveHat);
	}
	
	
	//selects the critter model to play with
	public void SelectPlayer(int id)
	{
		// Player 4 forces the Winged hat and adds 4 to Speed. Choosing any other id while Winged
		// is set takes the 4 off but leaves ActiveHat as Winged. Example: Speed 10, select 4 gives
		// 14, then select 1 gives 10.
		if(id == 4 && CritterEscape.ActiveHat != "Winged")
		{
			CritterEscape.ActiveHat = "Winged";
			Speed += 4;
		}
		else if(id != 4 && CritterEscape.ActiveHat == "Winged")
		{
			Speed -= 4;
		}

		// Player 2 sets the Ninja hat and sets CritterEscape.EnemyViewMod to 0.8; every other id
		// resets it to 1. Players 3 and 5 set Nerd and Hazmat.
		if(id == 2)
		{
			CritterEscape.ActiveHat = "Ninja";
			CritterEscape.EnemyViewMod = 0.8f;
		}
		else
		{
			CritterEscape.EnemyViewMod = 1;
		}
		if(id == 3)
		{
			CritterEscape.ActiveHat = "Nerd";
		}
		if(id == 5)
		{
			CritterEscape.ActiveHat = "Hazmat";
		}
		// players is indexed directly, so id must be within the array's bounds.
		currentPlayer = players[id];
		// The chosen model is activated with its crystal renderer hidden, and every other non-null
		// model is deactivated along with its crystal renderer.
		for( int i = 1; i < players.Length; i++){
			if(id == i)
			{
				if(!players[i].activeSelf)
				{
					players[i].SetActive(true);
					crystalMats[i].enabled = false;
                }
            }
			else if(players[i] != null)
			{
				players[i].SetActive(false);
				crystalMats[i].enabled = false;
            }
		}
		
	}
	
	//did the AI reach a waypoint
	public override void OnWaypointReached()
	{
		base.OnWaypointReached();
	}
	
	public override void OnDestinationReached()
	{
		base.OnDestinationReached();
		
		// Clearing Focused lets the next tick with no input pin the critter in place.
		Focused = false;
	}

	//a ticking clock always running that deals with the AI functionality. Could be used for time based functions.
	public override void OnAITick()
	{
		base.OnAITick();

        //things that apply for all gamemodes
        //if in stealth/disguise, cant be alarmed
        if (StealthMode || DisguiseMode)
        {
            // Stealth or disguise empties Assailants every tick, so pursuers stop counting for the
            // scared animations.
            Assailants.Clear();
        }
        else
        {
            // Destroyed assailants compare equal to null in Unity. They are collected first and
            // removed afterwards, because a List can't be changed while foreach walks it.
            List<CECharacter> cleanUpAssailants = new List<CECharacter>();
            foreach (CECharacter c in Assailants)
            {
                if (c == null)
                {
                    cleanUpAssailants.Add(c);
                }
            }
            foreach (CECharacter rc in cleanUpAssailants)
            {
                Assailants.Remove(rc);
            }
        }

        //checks for stealth and alarm events
        if (StealthMode && CritterEscape.Alarmed)
        {
            // Stealth cancels an active alarm. The counter is incremented and passed to the
            // achievement check in the same expression.
            AchievementsManager.CheckForAchievement("AlarmsCanceledByPickups", CritterEscape.AlarmsCanceledByPickups += 1);

            CritterEscape.Alarmed = false;
        }

        //count up the idle counter while we are idle
        if (IsIdle)
        {
            // Any non-idle tick resets the count.
            ++IdleCounter;
            //several logic ticks of being idle causes AtDestination to force true
            if (IdleCounter > 5)
            {
                AtDestination = true;
            }
        }
        else
        {
            IdleCounter = 0;
        }

        // Movement only runs while gameplay is active and the critter isn't encumbered. stop stays
        // true unless some input branch below moves the critter.
        if (CritterEscape.GameplayActive)
        {
            if (!Encumbered())
            {
                bool stop = true;

                if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
                {
                    //don't do movement processing when selecting critter controlls - only process active mode
                    if (SelectController.ControlSelectionActive)
                        return;

                    // Path following waits until the player has finished drawing.
                    if (!CritterEscape.ActiveLineDrawer.isDrawing)
                    {
                        if (AtDestination) // finished with one ect node, proceed to next
                        {
                            // With one node left that hasn't been targeted yet, head for it and
                            // mark OnLastNode.
                            if (CritterEscape.ActiveLineDrawer.Path.Count == 1 && !OnLastNode) // next node is the last node
                            {
                                OnLastNode = true;
                                SetDestination(CritterEscape.ActiveLineDrawer.Path[0]);
                            }
                            else // next node isn't the last node
                            {
                                // Otherwise target Path[1] and drop Path[0], repeating while
                                // AtDestination is still true and more than one node remains.
                                // Example: path [A, B, C] with the critter at A targets B and
                                // leaves [B, C].
                                while (AtDestination && CritterEscape.ActiveLineDrawer.Path.Count > 1)
                                {
                                    SetDestination(CritterEscape.ActiveLineDrawer.Path[1]);
                                    CritterEscape.ActiveLineDrawer.Path.RemoveAt(0);
                                }
                            }
                        }
                        CritterEscape.ActiveLineDrawer.UpdateCritterPath();

                        // While still travelling along the path, the challenge time mode starts on
                        // the first movement, and speed runs at full SpeedMod.
                        if (!AtDestination)
                        {
                            if (!xmCurrentChallange.isStimeModeStart) xmCurrentChallange.instance.StartTimeMode();
                            stop = false;
                            SpeedMod = 1;
                            hasMoved = true;
                            SetAnimation(AnimationStates.RUN);
                        }
                        else if (OnLastNode) // finished travelling to the last node, remove it from the path to stop the critter
                        {
                            // Arriving at the last node removes it from the path and hides the
                            // camera target marker.
                            if (CritterEscape.ActiveLineDrawer.Path.Count > 0)
                                CritterEscape.ActiveLineDrawer.Path.RemoveAt(0);
                            CritterEscape.ActiveLineDrawer.CamTarget.renderer.enabled = false;
                        }
                    }
                }
                else
                {
                    //for using touch controls
                    if (Input.GetMouseButton(0)
                    || CritterEscape.ContinueMoving)
                    {
                        stop = false;
                        hasMoved = true;

                        if (!xmCurrentChallange.isStimeModeStart) xmCurrentChallange.instance.StartTimeMode();

                        PathingEnabled = false;
                        Vector3 newPoint = new Vector3();
                        // The drag from DFocus to DTouch is scaled by InverseResolution into a
                        // ground-plane direction; screen y maps to z with its sign flipped.
                        newPoint.x = (CritterEscape.DTouch.x - CritterEscape.DFocus.x) * CritterEscape.InverseResolution.x;
                        newPoint.z = (CritterEscape.DTouch.y - CritterEscape.DFocus.y) * CritterEscape.InverseResolution.y * -1;
                        newPoint.y = 0;
                        
                        // A drag under 0.0125 on both axes counts as no input, so the critter
                        // halts in place and idles. Example: (0.01, -0.012) stops, while (0.02, 0)
                        // moves.
                        if (Mathf.Abs(newPoint.x) < 0.0125f && Mathf.Abs(newPoint.z) < 0.0125f)
                        {
                            SpeedMod = 0f;
                            stop = true;
                            SetDestination(CachedTransform.position);
                            SetAnimation(AnimationStates.IDLE);
                        }
                        else
                        {
                            // With ContinueMoving the direction snaps to the dominant axis: each
                            // quadrant keeps whichever of x or z is larger in magnitude, and ties
                            // go to z. A direction already lying on an axis matches no branch and
                            // stays as it is. Example: (0.8, -0.6) becomes (1, 0); (0.6, 0.8)
                            // becomes (0, 1).
                            if (CritterEscape.ContinueMoving)
                            {

                                newPoint = newPoint.normalized;

                                if (newPoint.x > 0 && newPoint.z > 0)
                                {
                                    if (newPoint.x > newPoint.z)
                                    {
                                        newPoint.x = 1;
                                        newPoint.z = 0;
                                    }
                                    else
                                    {
                                        newPoint.x = 0;
                                        newPoint.z = 1;
                                    }
                                }
                                else if (newPoint.x < 0 && newPoint.z < 0)
                                {
                                    if (newPoint.x < newPoint.z)
                                    {
                                        newPoint.x = -1;
                                        newPoint.z = 0;
                                    }
                                    else
                                    {
                                        newPoint.x = 0;
                                        newPoint.z = -1;
                                    }
                                }
                                else if (newPoint.x > 0 && newPoint.z < 0)
                                {
                                    if (newPoint.x > Mathf.Abs(newPoint.z))
                                    {
                                        newPoint.x = 1;
                                        newPoint.z = 0;
                                    }
                                    else
                                    {
                                        newPoint.x = 0;
                                        newPoint.z = -1;
                                    }
                                }
                                else if (newPoint.x < 0 && newPoint.z > 0)
                                {
                                    if (Mathf.Abs(newPoint.x) > newPoint.z)
                                    {
                                        newPoint.x = -1;
                                        newPoint.z = 0;
                                    }
                                    else
                                    {
                                        newPoint.x = 0;
                                        newPoint.z = 1;
                                    }
                                }


                                SpeedMod = 1;
                               // The target is placed 1000 units along the direction, far enough
                               // that arrival doesn't end the run while input continues; the next
                               // tick sets a new one.
                               SetDestination(CachedTransform.position + (newPoint * 1000));

                            }
                            else
                            {

                                // A plain drag scales speed by CritterEscape.DMagnitude rather
                                // than by the direction's length.
                                SpeedMod = CritterEscape.DMagnitude;

                                SetDestination(CachedTransform.position + (newPoint * 1000));

                            }

                            SetAnimation(AnimationStates.RUN);
                        }
                    }
                    else
                    {
                        // Keyboard input adds ±1 per axis from WASD and again from the arrows. W
                        // plus UpArrow gives z = 2 and a target twice as far; W with S takes W
                        // only. The vector isn't normalised, and the target is 100 units out.
                        SpeedMod = 1;
                        //for using key controls
                        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D)
                            || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
                        {

                            stop = false;
                            hasMoved = true;

                            PathingEnabled = false;
                            Vector3 newPoint = new Vector3();
                            if (Input.GetKey(KeyCode.W))
                                newPoint.z++;
                            else if (Input.GetKey(KeyCode.S))
                                newPoint.z--;
                            if (Input.GetKey(KeyCode.A))
                                newPoint.x--;
                            else if (Input.GetKey(KeyCode.D))
                                newPoint.x++;

                            if (Input.GetKey(KeyCode.UpArrow))
                                newPoint.z++;
                            else if (Input.GetKey(KeyCode.DownArrow))
                                newPoint.z--;
                            if (Input.GetKey(KeyCode.LeftArrow))
                                newPoint.x--;
                            else if (Input.GetKey(KeyCode.RightArrow))
                                newPoint.x++;

                           SetDestination(CachedTransform.position + (newPoint * 100));

                            SetAnimation(AnimationStates.RUN);
                        }
                    }
                }


                // With no input this tick and Focused not set, speed is zeroed and the destination
                // is pinned to the current spot.
                if (stop && !Focused)
                {
                    SpeedMod = 0;
                    SetDestination(CachedTransform.position);
                    SetAnimation(AnimationStates.IDLE);
                }
            }
        }
	}


    public override void OnStatModified(string theStat, float byAmount)
    {
        base.OnStatModified(theStat, byAmount);
    }



	
	//on destroyed
	public override void OnDestroyed()
	{
		base.OnDestroyed();
		
		// The stealth footprints object isn't parented to the critter, so it is destroyed here
		// explicitly.
		if(StealthPrints != null)
		{
			Destroy(StealthPrints);	
		}
		
		// Reports the distance summed in the free-movement branch of AdvanceTowardPoint.
		CritterEscape.TrackEvent("Total Distance Traveled", DistanceTraveled, true);
	}

	
	/// <summary>
	/// The base death handling is replaced by the capture sequence.
	/// </summary>
	public override void Die()
	{
		SetCaught();
	}
	
	//end the level in a fail state, play a certain sound, respond to caught sequence
	public void SetCaught()
	{
		// HasDied keeps a second death sequence from starting; every sequence sets it as it
		// begins.
		if(!HasDied)
			StartCoroutine(CaptureSequence());
	}
	
	/// <summary>
	/// Turns toward the catcher before the capture sequence starts; caughtBy's position is read, so
	/// it must not be null.
	/// </summary>
	public void SetCaught(Transform caughtBy)
	{
		if(!HasDied)
		{
			FacePoint(caughtBy.position);	
			StartCoroutine(CaptureSequence());
		}
	}
	
	//final sequence if caught by small fry
	IEnumerator CaptureSequence()
	{
		// Gameplay stops first so OnAITick stops steering. Time.timeScale is restored to 1 so the
		// one-second wait lasts one real second, and hulk mode ends before the death clip plays.
		CritterEscape.GameplayActive = false;

		HasDied = true;
		
		Time.timeScale = 1;
		HulkStop();
		Speed = 0;
		SetAnimation(AnimationStates.DEATH);
        CritterEscape.PlaySound(sDeath, Vector3.zero);
		
		yield return new WaitForSeconds(1);
		
		CritterEscape.LevelFailed();
	}
	

	//if burned by  firesource
	public void SetBurned()
	{
		if(!HasDied)
			StartCoroutine(BurnSequence());
	}
	
	IEnumerator BurnSequence()
	{
		CritterEscape.GameplayActive = false;
		HulkStop();
		HasDied = true;
		
		Time.timeScale = 1;
		Speed = 0;
		// WasBurned makes SetAnimation pick the burned clip. The dark grey has alpha 1, so it goes
		// through the opaque shader.
		WasBurned = true;
		SetMaterialColor(new Color(0.2f, 0.2f, 0.2f, 1));
		SetAnimation(AnimationStates.DEATH);
        CritterEscape.PlaySound(sBurned, Vector3.zero);
		
		yield return new WaitForSeconds(1.5f);
		
		CritterEscape.LevelFailed();
	}
	
	//if melted    
	public void SetMelted()
	{
		if(!HasDied)
			StartCoroutine(MeltSequence());
	}
	
	IEnumerator MeltSequence()
	{
		CritterEscape.GameplayActive = false;
		HulkStop();
		HasDied = true;
		
		Time.timeScale = 1;
		Speed = 0;

		// WasMelted selects the sink clip; melting leaves the colour as it is.
		WasMelted = true;
		SetAnimation(AnimationStates.DEATH);
        CritterEscape.PlaySound(sSink, Vector3.zero);
		
		yield return new WaitForSeconds(1.5f);
		
		CritterEscape.LevelFailed();
	}
	
	// if sliced
	public void SetSliced()
	{
		if(!HasDied)
			StartCoroutine(SliceSequence());
	}
	
	IEnumerator SliceSequence()
	{
		CritterEscape.GameplayActive = false;
		HulkStop();
		HasDied = true;
		
		Time.timeScale = 1;
		Speed = 0;
		// WasSliced selects the zapped clip, and the body is darkened the same way as when burned.
		WasSliced = true;
		
		SetMaterialColor(new Color(0.2f, 0.2f, 0.2f, 1));
		SetAnimation(AnimationStates.DEATH);
        CritterEscape.PlaySound(sSliced, Vector3.zero);
		
		yield return new WaitForSeconds(1.5f);
		
		CritterEscape.LevelFailed();
	}
	
	public void SetSplattered()
	{
		if(!HasDied)
			StartCoroutine(SplatterSequence());
	}
	
	IEnumerator SplatterSequence()
	{
		CritterEscape.GameplayActive = false;
		
		HulkStop();
		HasDied = true;
		
		Time.timeScale = 1;
		Speed = 0;
		
        // Splatter plays no death clip. It hides the selected model's renderer and leaves a splat
        // 0.3 units above the critter, parented to it.
        materials[xmGameData.selectPlayerId].enabled = false;
		
		GameObject splat = (GameObject)Instantiate(CritterSplatPrefab);
		splat.transform.position = CachedTransform.position + new Vector3(0, 0.3f, 0);
		splat.transform.parent = CachedTransform;
        CritterEscape.PlaySound(sSmashed, Vector3.zero);
		
		yield return new WaitForSeconds(1.5f); 
		
		CritterEscape.LevelFailed();
	}
	
	/// <summary>
	/// A running Gaseous is stopped before restarting so its 7.5 s span begins again; Gaseous
	/// itself stops any leftover GaseousTimer.
	/// </summary>
	public void ActivateGaseous()
    {
        //if we're still in gaseous mode, turn it off first
        if (GaseousMode)
        {
            StopCoroutine("Gaseous");
        }
		
		//turn player gaseous
		StartCoroutine("Gaseous");
	}



    /// <summary>
    /// Infinite gaseous stops both gaseous coroutines, so nothing later reverts the colour or
    /// destroys the particle. This particle sits at the critter's position rather than 4 units
    /// above it.
    /// </summary>
    public void ActivateInfiniGaseous()
    {
        if (GaseousMode)
        {
            StopCoroutine("Gaseous");
            StopCoroutine("GaseousTimer");
        }

        AddPoofEffect();
        if (GaseousParticle == null)
        {
            GaseousParticle = (GameObject)Instantiate(pGaseous);
            GaseousParticle.transform.position = CachedTransform.position;
            GaseousParticle.transform.parent = CachedTransform;
        }

        // BaseColor changes even in stealth so later ghost flashes return to green; the visible
        // colour only changes outside stealth.
        BaseColor = GaseousColor;
        if (!StealthMode)
            SetMaterialColor(BaseColor);

        GaseousMode = true;

    }
	
	/// <summary>
	/// Gaseous stays solid for 5.5 s, then the GaseousTimer flashing starts. Two seconds later the
	/// colour returns to DefaultColor and the particle is destroyed, 7.5 s in all.
	/// </summary>
	IEnumerator Gaseous()
	{

        AddPoofEffect();
		
		//poof for gaseous effect, add poof object here
		if(GaseousParticle == null)
		{
			GaseousParticle = (GameObject)Instantiate(pGaseous);
			GaseousParticle.transform.position = CachedTransform.position + new Vector3(0, 4, 0);
			GaseousParticle.transform.parent = CachedTransform;
		}
		
		// Stopping a leftover flash sequence keeps it from toggling the new particle.
		StopCoroutine("GaseousTimer");
		
		GaseousParticle.renderer.enabled = true;
		GaseousMode = true;
		
		if(!StealthMode)
		{
			BaseColor = GaseousColor;
			SetMaterialColor(BaseColor);
		}
		
		yield return new WaitForSeconds(5.5f);
		
		// The flash sequence takes 1.4 s (eleven 0.1 s and six 0.05 s waits), so it finishes
		// inside the 2 s wait below.
		ActivateGaseousTimer();
		
		yield return new WaitForSeconds(2.0f);
		
		BaseColor = DefaultColor;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		GaseousMode = false;
		
		// Destroyed, the particle compares equal to null, so the next activation instantiates a
		// new one.
		Destroy(GaseousParticle);
		
	}

	
	private void ActivateGaseousTimer()
	{
		StartCoroutine("GaseousTimer");	
	}
	
	/// <summary>
	/// Alternates particle visibility between BaseColor and DefaultColor, with the steps shortening
	/// near the end. In stealth only the particle blinks. GaseousParticle is read at every step, so
	/// it must exist while this runs.
	/// </summary>
	IEnumerator GaseousTimer()
	{
		GaseousParticle.renderer.enabled = true;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		if(!StealthMode)
			SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		if(!StealthMode)
			SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		if(!StealthMode)
			SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		if(!StealthMode)
			SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		if(!StealthMode)
			SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = true;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		GaseousParticle.renderer.enabled = false;
		if(!StealthMode)
			SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.05f);
		
		GaseousParticle.renderer.enabled = true;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		
		GaseousParticle.renderer.enabled = false;
		if(!StealthMode)
			SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.05f);
		
		GaseousParticle.renderer.enabled = true;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		
		GaseousParticle.renderer.enabled = false;
		if(!StealthMode)
			SetMaterialColor(DefaultColor);
		
		yield return new WaitForSeconds(0.05f);
		
		GaseousParticle.renderer.enabled = true;
		if(!StealthMode)
			SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		
		GaseousParticle.renderer.enabled = false;
		if(!StealthMode)
			SetMaterialColor(DefaultColor);
	}
	
	//activates color change and speed burst for lightning hat
	public void ActivateLightning()
	{
		// Ignored while infinite lightning or mighty muck controls the speed. Otherwise it
		// restarts the 7.5 s boost and queues the laugh 0.3 s later.
		if(!InfiniLightningActive && !MightyMuckActive)
		{
            //turn on if off
			if(Speeding)
				StopCoroutine("Lightning");
			StartCoroutine("Lightning");
            Invoke("PlayLightingSoundDelay", 0.3f);
		}
	}

    //used to play sound effect
    private void PlayLightingSoundDelay()
    {
        CritterEscape.PlaySound(CritterEscape.sGirlLaugh1, Vector3.zero);
    }

	/// <summary>
	/// Gives the same boost as Lightning with no timed end: the trail stays, BonusSpeed stays 13
	/// and AttackRange stays 48.
	/// </summary>
	public void ActivateInfiniLightning()
	{
		if(Speeding)
			StopCoroutine("Lightning");
		
		InfiniLightningActive = true;
		
		AddPoofEffect();
		if(DashTrail == null)
		{
			// The trail is added once to the child named Trailbone and reused for as long as
			// DashTrail is set.
			DashTrail = CachedTransform.FindChild("Trailbone").gameObject.AddComponent<TrailRenderer>();
			DashTrail.startWidth = 4;
			DashTrail.endWidth = 0;
			DashTrail.time = 1;
			DashTrail.material = (Material)Resources.Load("Effects/DashMat");
		}
		
		Speeding = true;
		
		BonusSpeed = 13;
		AttackRange = 24*2;
	}

	/// <summary>
	/// The speed change is skipped under mighty muck so its larger values stand.
	/// </summary>
	IEnumerator Lightning()
	{
		Speeding = true;
		
		AddPoofEffect();
		if(DashTrail == null)
		{
			DashTrail = CachedTransform.FindChild("Trailbone").gameObject.AddComponent<TrailRenderer>();
			DashTrail.startWidth = 4;
			DashTrail.endWidth = 0;
			DashTrail.time = 1;
			DashTrail.material = (Material)Resources.Load("Effects/DashMat");
		}
		
		if(!MightyMuckActive)
		{
			BonusSpeed = 13;
			AttackRange = 24*2;
		}
		
		yield return new WaitForSeconds(7.5f);
		
		DashTrail.startWidth -= 1;
		// Removing the component lets DashTrail compare equal to null, so the next activation adds
		// a fresh trail.
		Destroy(DashTrail);
		
		Speeding = false;

		// On expiry the bonus drops to 0, or to xmGameData.shiTouAddSpeed for player 4, and
		// AttackRange returns to 24.
		if(!MightyMuckActive)
		{
			BonusSpeed = 0;
			if (xmGameData.selectPlayerId == 4)  //is Shine
			{
				BonusSpeed = xmGameData.shiTouAddSpeed;
			}
            
			AttackRange = 24;
		}
	}
	
	//activates disguise for critter
	public void ActivateWelkUniform()
	{
		// Ignored during infinite disguise or mighty muck. Otherwise it restarts the 7.5 s
		// disguise.
		if(!InfiniWelkUniformActive && !MightyMuckActive)
		{
			if(DisguiseMode)
				StopCoroutine("WelkUniform");
			StartCoroutine("WelkUniform");
		}
	}
	
	/// <summary>
	/// Permanent disguise: it sets DisguiseMode, applies HatOn and clears the alarm, with no
	/// coroutine to undo any of it.
	/// </summary>
	public void ActivateInfiniWelkUniform()
	{
		if(DisguiseMode)
			StopCoroutine("WelkUniform");
		
		InfiniWelkUniformActive = true;
		
		AddPoofEffect();
		
		DisguiseMode = true;

        HatOn();
		
		CritterEscape.Alarmed = false;

	}
	
	/// <summary>
	/// Disguise lasts 7.5 s and clears the alarm once at the start, while DisguiseTimer runs
	/// alongside for the hat flashing.
	/// </summary>
	IEnumerator WelkUniform()
	{
		AddPoofEffect();
		
		DisguiseMode = true;
		
		// DisguiseMode was set on the line above, so this always stops any earlier DisguiseTimer
		// before starting a new one.
		ActivateDisguiseTimer();
		CritterEscape.Alarmed = false;
		
		yield return new WaitForSeconds(7.5f);
		
		DisguiseMode = false;
		
		HatOff();
        // Also tells the UI hat slider that the power has ended.
        xmGameUI.instance.hatSlider.HatOff();
	}
	
	/// <summary>
	/// Hides the helmet renderers unless hulk or mighty muck is active; HulkOff turns them back on.
	/// </summary>
	private void HatOn()
	{
		if(!HulkMode && !MightyMuckActive)
		{
			if(Helmet != null)
				DisableRenderers(HelmetRenderers);
		}
	}
	
	private void HatOff()
	{
	}
	
	private void ActivateDisguiseTimer()
	{
		if(DisguiseMode)
			StopCoroutine("DisguiseTimer");
		StartCoroutine("DisguiseTimer");
	}
	
	/// <summary>
	/// The 5.5 s lead-in only happens when GhostTime exceeds 1.5. GhostTime starts at 5, full
	/// crystal power sets it to 7 and minor crystal power to 2.
	/// </summary>
	IEnumerator DisguiseTimer()
	{
		HatOn();
		
		if(GhostTime > 1.5f)
			yield return new WaitForSeconds(5.5f);
		
		yield return new WaitForSeconds(0.1f);
		
		HatOff();
		
		yield return new WaitForSeconds(0.1f);
		
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		
		HatOff();
		
		yield return new WaitForSeconds(0.1f);
		
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		
		HatOff();

		yield return new WaitForSeconds(0.1f);
		
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		
		HatOff();
		
		yield return new WaitForSeconds(0.1f);
		
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		
		HatOff();
		
		yield return new WaitForSeconds(0.1f);
		
		HatOn();
		
		yield return new WaitForSeconds(0.1f);
		
		HatOff();
		
		yield return new WaitForSeconds(0.05f);
		
		HatOn();
		
		yield return new WaitForSeconds(0.05f);
		
		HatOff();
		
		yield return new WaitForSeconds(0.05f);
		
		HatOn();
		
		yield return new WaitForSeconds(0.05f);
		
		HatOff();
		
		yield return new WaitForSeconds(0.05f);
		
		HatOn();
		
		yield return new WaitForSeconds(0.05f);
		
		HatOff();
		
		yield return new WaitForSeconds(0.05f);
		
		HatOn();
		
		yield return new WaitForSeconds(0.05f);
		
		HatOff();
	}
	
	
	//activates stealth mode for critter
	public void ActivateGhost()
	{
		// Ignored during infinite ghost. A restart stops both Ghost and GhostTimer, so the 11.5 s
		// stealth span and its flashes begin again.
		if(!InfiniGhostActive)
		{
			if(StealthMode)
			{
                StopCoroutine("Ghost");
                StopCoroutine("GhostTimer");
			}
            
			Invoke("PlayGhostSoundDelay", 0.3f);
            StartCoroutine("Ghost");
		}
	}

    //used to play sound effect
    private void PlayGhostSoundDelay()
    {
        CritterEscape.PlaySound(CritterEscape.sGirlLaugh2, Vector3.zero);
    }
	
	/// <summary>
	/// Permanent stealth: ghost colour, alarm cleared and no timed end.
	/// </summary>
	public void ActivateInfiniGhost()
	{
		if(StealthMode)
		{
			StopCoroutine("Ghost");
			StopCoroutine("GhostTimer");
		}
		
		InfiniGhostActive = true;
		
		AddPoofEffect();
		
		SetMaterialColor(GhostColor);
		
		// Here footprints only appear when the screen is at least 960 pixels wide.
		if(Screen.width >= 960)
		{
			if(StealthPrints == null)
			{
				StealthPrints = (GameObject)Instantiate(Resources.Load("Effects/StealthFootprints"));
				StealthPrints.GetComponent<StealthFootprints>().Owner = gameObject;
			}
		}
		
		StealthMode = true;
		
		CritterEscape.Alarmed = false;

	}
	
	/// <summary>
	/// Stealth lasts 11.5 s. The footprints go at 10 s, and StealthMode stays set for 1.5 s more
	/// while GhostTimer flashes.
	/// </summary>
	IEnumerator Ghost()
	{
		AddPoofEffect();
		
		// ActivateGhost has already stopped any older GhostTimer before this point.
		ActivateGhostTimer();
		
		// Unlike the infinite version, this path creates footprints at any screen width.
		if(StealthPrints == null)
		{
			StealthPrints = (GameObject)Instantiate(Resources.Load("Effects/StealthFootprints"));
			StealthPrints.GetComponent<StealthFootprints>().Owner = gameObject;
		}
		
		StealthMode = true;
		
		CritterEscape.Alarmed = false;
		
		yield return new WaitForSeconds(10.0f);
		
		if(StealthPrints != null)
			Destroy(StealthPrints);
		
		yield return new WaitForSeconds(1.5f);
		
		StealthMode = false;
	}
	
	private void ActivateGhostTimer()
	{
		if(StealthMode)
			StopCoroutine("GhostTimer");
		StartCoroutine("GhostTimer");	
	}
	
	/// <summary>
	/// Holds the ghost colour for 10 s, then alternates for 1.5 s (eleven 0.1 s and eight 0.05 s
	/// waits) and ends on BaseColor. That lines up with StealthMode clearing in Ghost at 11.5 s.
	/// </summary>
	IEnumerator GhostTimer()
	{
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(10.0f);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(0.1f);
		
		SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(0.05f);
		
		SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(0.05f);
		
		SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(0.05f);
		
		SetMaterialColor(BaseColor);
		
		yield return new WaitForSeconds(0.05f);
		
		SetMaterialColor(GhostColor);
		
		yield return new WaitForSeconds(0.05f);
		
		SetMaterialColor(BaseColor);
		
	}
	
	//activate the crystal powered hulk mode
	public void ActivateCrystalPower()
	{
		// Full crystal power is blocked after death, during infinite hulk and under mighty muck.
		// Setting GhostTime to 7 keeps the disguise timer's 5.5 s lead-in.
		if(!HasDied && !InfiniHulkActive && !MightyMuckActive)
		{
			if(HulkMode)
			{
				// A running hulk timer or shrink sequence is stopped so the 10 s starts over at
				// full size.
				StopCoroutine("HulkTimer");
				StopCoroutine("HulkRevertRoutine");
			}
			
			AddPoofEffect();
			
			GhostTime = 7.0f;
			HulkMode = true;
			StartCoroutine("HulkTimer");
		}
	}
	
	//activate a crystal hulk mode for a shorter duration - triggered by enemy crystals
	public void ActivateMinorCrystalPower()
	{
		// Differs from full crystal power only in GhostTime 2, having no poof, and having no
		// mighty muck check; HulkOn still refuses to grow under mighty muck.
		if(!HasDied && !InfiniHulkActive)
		{
			if(HulkMode)
			{
				StopCoroutine("HulkTimer");
				StopCoroutine("HulkRevertRoutine");
			}
			
			GhostTime = 2.0f;
			HulkMode = true;
			StartCoroutine("HulkTimer");
		}
	}
	
	/// <summary>
	/// HulkTimer still runs, so after 10 s HulkRevert shrinks the critter and clears HulkMode.
	/// InfiniHulkActive stays set and keeps the timed crystal pickups blocked.
	/// </summary>
	public void ActivateInfiniHulk()
	{
		if(HulkMode)
		{
			StopCoroutine("HulkTimer");
			StopCoroutine("HulkRevertRoutine");
		}
		
        InfiniHulkActive = true;
		
		AddPoofEffect();
		
		HulkMode = true;
		HulkOn();
        Invoke("PlayHulkSound", 0.3f);

        StartCoroutine("HulkTimer");
	}

    //used to play sound effect
    private void PlayHulkSound()
    {
        CritterEscape.PlaySound(CritterEscape.sGirlLaugh3, Vector3.zero);
    }
	
	/// <summary>
	/// Any hulk state is ended first. The infinite hulk and lightning flags are then set so those
	/// timed pickups are ignored, and the 17 speed bonus and 55 range have no timed end.
	/// </summary>
	public void ActivateMightyMuck()
	{
		if(HulkMode)
		{
			StopCoroutine("HulkTimer");
			StopCoroutine("HulkRevertRoutine");
			HulkOff();
		}
		
        Invoke("PlaySuperSound", 0.3f);
        
		// Switching to player 1 also removes the Winged speed if that hat was active.
		SelectPlayer(1);
		pifengMat.enabled = true;
		MightyMuckActive = true;
		InfiniHulkActive = true;
		InfiniLightningActive = true;
        
        pifengMat.enabled = true;
		
		AddPoofEffect();
		if(DashTrail == null)
		{
			DashTrail = CachedTransform.FindChild("Trailbone").gameObject.AddComponent<TrailRenderer>();
			DashTrail.startWidth = 4;
			DashTrail.endWidth = 0;
			DashTrail.time = 1;
			DashTrail.material = (Material)Resources.Load("Effects/DashMat");
		}
		
		BonusSpeed = 17;
		AttackRange = 55;
	}

    //used to play sound effect
    private void PlaySuperSound()
    {
        CritterEscape.PlaySound(CritterEscape.sSuper, Vector3.zero, 1f);
    }
	
	/// <summary>
	/// 8 is the hulk scale and 5 the normal scale used by HulkOff; HulkOn changes nothing after
	/// death or under mighty muck.
	/// </summary>
	private void HulkOn()
	{
		if(!HasDied && !MightyMuckActive)
		{
			currentPlayer.transform.localScale = new Vector3 (8,8,8);
		}
	}
	
	/// <summary>
	/// Always restores scale 5. Only outside mighty muck does it re-enable the critter and helmet
	/// renderers and reapply the disguise hat state.
	/// </summary>
	private void HulkOff()
	{
		currentPlayer.transform.localScale = new Vector3 (5,5,5);
		
		if(!MightyMuckActive)
		{
            EnableRenderers(CachedCritterRenderers);
			EnableRenderers(HelmetRenderers);
			
			if(DisguiseMode)
				HatOn();
			else
				HatOff();
		}
	}
	
	/// <summary>
	/// Holds hulk size for 10 s, then hands over to HulkRevert.
	/// </summary>
	IEnumerator HulkTimer()
	{
		HulkOn();
		
		HulkScale(8);
		
		yield return new WaitForSeconds(10.0f);
		
		HulkRevert();
	}
	
	/// <summary>
	/// Stopping both coroutines first means only one shrink sequence runs at a time.
	/// </summary>
	public void HulkRevert()
	{
		StopCoroutine("HulkTimer");
		StopCoroutine("HulkRevertRoutine");
		StartCoroutine("HulkRevertRoutine");
	}
	
	/// <summary>
	/// Immediate end with no shrink, used by the death sequences and triforce animations; HulkMode
	/// clears at once.
	/// </summary>
	public void HulkStop()
	{
		StopCoroutine("HulkTimer");
		StopCoroutine("HulkRevertRoutine");
		
		HulkOff();
		HulkMode = false;
	}
	
	/// <summary>
	/// Shrinks from 8 to 5 in 0.5 steps every 0.1 s, holds briefly, then blinks between hulk and
	/// normal size as the waits shorten from 0.1 to 0.05 s. After death or under mighty muck,
	/// HulkOn does nothing, so the critter stays at normal size.
	/// </summary>
	private IEnumerator HulkRevertRoutine()
	{
		yield return new WaitForSeconds(0.1f);
		HulkScale(7.5f);
		
		yield return new WaitForSeconds(0.1f);
		HulkScale(7);
		
		yield return new WaitForSeconds(0.1f);
		HulkScale(6.5f);
		
		yield return new WaitForSeconds(0.1f);
		HulkScale(6);
		
		yield return new WaitForSeconds(0.1f);
		HulkScale(5.5f);
		
		yield return new WaitForSeconds(0.1f);
		HulkScale(5);
		
		yield return new WaitForSeconds(0.1f);
		HulkScale(5);
		
		yield return new WaitForSeconds(0.1f);
		HulkScale(5);
		
		yield return new WaitForSeconds(0.1f);
		HulkOff();
		
		yield return new WaitForSeconds(0.1f);
		
		HulkOn();
		
		yield return new WaitForSeconds(0.1f);
		
		HulkOff();
		
		yield return new WaitForSeconds(0.05f);
		
		HulkOn();
		
		yield return new WaitForSeconds(0.05f);
		
		HulkOff();
		
		yield return new WaitForSeconds(0.05f);
		
		HulkOn();
		
		yield return new WaitForSeconds(0.05f);
		
		HulkOff();
		
		yield return new WaitForSeconds(0.05f);
		
		HulkOn();
		
		yield return new WaitForSeconds(0.05f);
		
		HulkOff();
		
		yield return new WaitForSeconds(0.05f);
		
		HulkOn();
		
		yield return new WaitForSeconds(0.05f);
		
		HulkOff();
		
		// HulkMode clears only here, so hulk animations and footsteps continue through the whole
		// blink.
		HulkMode = false;
		
		if(DisguiseMode)
			HatOn();
		else
			HatOff();
	}
	
	private void HulkScale(float scale)
	{
		currentPlayer.transform.localScale = new Vector3 (scale,scale,scale);
	}
	
	/// <summary>
	/// Any alpha other than exactly 1 switches the selected model to the alpha shader and sets
	/// _MyColor; alpha 1 uses the opaque shader and _Color. Example: GhostColor (alpha 0.15) takes
	/// the alpha shader, and the grey death colour takes the opaque one.
	/// </summary>
	public void SetMaterialColor(Color theColor)
    {
        if (theColor.a != 1)
        {
            materials[xmGameData.selectPlayerId].material.shader = UnlitAlphaShader;
            materials[xmGameData.selectPlayerId].material.SetColor("_MyColor", theColor);
        }
        else
        {
            materials[xmGameData.selectPlayerId].material.shader = UnlitShader;
            materials[xmGameData.selectPlayerId].material.SetColor("_Color", theColor);
        }
	}
	
	public void HulkAttack(Transform target)
	{
		// The hit effect spawns one collider height above the target's position and is parented to
		// the target, so it follows it. The target needs a collider.
		GameObject hitEffect = (GameObject)Instantiate(pHulkHit, target.position + (Vector3.up* target.collider.bounds.size.y), Quaternion.identity);
		hitEffect.transform.parent = target.transform;
	}
	
	/// <summary>
	/// Sets Stunned for 0.3 s, pins the destination in place and requests ATTACK, then returns to
	/// idle.
	/// </summary>
	private IEnumerator DoHulkAttack()
	{
		Stunned = true;
		
		SetDestination(CachedTransform.position);
		SetAnimation(AnimationStates.ATTACK);
		
		yield return new WaitForSeconds(0.3f);
		
		SetAnimation(AnimationStates.IDLE);
		Stunned = false;
	}
	
	/// <summary>
	/// Frozen critters ignore every request. After the mighty muck and hulk blocks play their
	/// clips, the general switch below still runs for the same state unless a grab is in progress.
	/// </summary>
	public void SetAnimation(AnimationStates anim)
	{
		if(!IsFrozen)
		{
			if(MightyMuckActive)
			{
				switch(anim)
				{
					case AnimationStates.IDLE:
						currentPlayer.animation.CrossFade("superidle", 0.15f);
						break;
					case AnimationStates.RUN:
						// Here the run clip's speed is (Speed + BonusSpeed) / RunSpeed, without
						// SpeedMod.
						currentPlayer.animation["superfly"].speed = (Speed + BonusSpeed)/ RunSpeed ;
						currentPlayer.animation.Play("superfly");
						break;
				}
			}
			if(HulkMode)
			{
				
				switch(anim)
				{
					case AnimationStates.IDLE:
						currentPlayer.animation.CrossFade("idle", 0.15f);
						break;
					case AnimationStates.RUN:
					
						currentPlayer.animation["run"].speed = (Speed + BonusSpeed)/ RunSpeed ;
						currentPlayer.animation.Play("run");
						break;

				}
			}
			
			if(!IsGrabbing)
			{
				switch(anim)
				{
					// Death also starts the UI's ToLoading coroutine and hides gameUIPanel[2]; the
					// clip depends on which Was flag the death sequence set.
					case AnimationStates.DEATH:
						Debug.Log("Death");
						xmGameUI.instance.StartCoroutine("ToLoading");
						xmGameUI.instance.gameUIPanel[2].IsVisible = false;
						
						if(WasMelted)
							currentPlayer.animation.Play("sink");
						else if(WasBurned)
							currentPlayer.animation.Play("burned");
						else if(WasSliced)
							currentPlayer.animation.Play("zapped");
						else
		                    currentPlayer.animation.Play("death");
						break;
					
					case AnimationStates.IDLE:
						// With assailants present and no disguise or gaseous cover, idle starts
						// instantly with Play instead of a 0.15 s blend.
						if(!DisguiseMode && !GaseousMode && Assailants.Count > 0)
						{
							currentPlayer.animation.Play("idle");
						}
						else
							currentPlayer.animation.CrossFade("idle", 0.15f);
						break;
					
					case AnimationStates.RUN:
						// Example: Speed 10, BonusSpeed 0, SpeedMod 0.5, RunSpeed 10 gives 0.5.
						// The walk clip then plays at 1.3, and since 0.5 is not above 0.5, the
						// critter crossfades to reg_walk.
						float speedScale = Speed + BonusSpeed;
						speedScale *= SpeedMod;
						speedScale /= RunSpeed;
						
						currentPlayer.animation["reg_walk"].speed = speedScale + 0.8f;
						currentPlayer.animation["run"].speed = speedScale;
						currentPlayer.animation["scaredrun"].speed = speedScale;
						
						// When chased without cover it plays run in hulk mode and scaredrun
						// otherwise. For challenge game type 1 it also clears gameType1Done and
						// updates the challenge.
						if(!DisguiseMode && !GaseousMode && Assailants.Count > 0)
						{
							if(CritterEscape.challangeData.gameType == 1)
							{
								xmGameData.gameType1Done = false;
								xmCurrentChallange.instance.UpdateChallange();
							}
							else if(CritterEscape.challangeData.gameType == 1)
							{
								xmGameData.gameType1Done = true;
								xmCurrentChallange.instance.UpdateChallange();
							}
							
							if(HulkMode)
							{
								currentPlayer.animation.Play("run");
							}
							else
							{
								currentPlayer.animation.Play("scaredrun");
							}
						}
						else if(speedScale > 0.5f)
						{
							currentPlayer.animation.CrossFade("run", 0.15f);
						}
						else
						{
							currentPlayer.animation.CrossFade("reg_walk", 0.15f);
						}
						break;
				}
			}
		}
	}
	
	public void SetWantsToGrab()
	{
		if(!IsGrabbing)
			WantsToGrab = true;
	}
	
	/// <summary>
	/// Holds IsGrabbing for 0.6 s, then releases it.
	/// </summary>
	IEnumerator GrabTimer()
	{
		IsGrabbing = true;
		yield return new WaitForSeconds(0.6f);
		
		IsGrabbing = false;
	}
	
	/// <summary>
	/// Nothing here clears IsFrozen, so control stays off. Under mighty muck the plain critter and
	/// helmet renderers are swapped back in before the clip, and t is fixed to TriforceBone with a
	/// set local pose.
	/// </summary>
	public void DoTriforceAnim(Transform t)
	{
		//takes control away from the player and plays a special animation where the critter shows off the triforce and then changes
		IsFrozen = true;
		HulkStop();
		if(MightyMuckActive)
		{
			DisableRenderers(CachedMightyMuckRenderers);
			DisableRenderers(CachedHulkRenderers);
			EnableRenderers(CachedCritterRenderers);
			EnableRenderers(HelmetRenderers);
            
            WelkHat.enabled = false;
		}

		//must use Play instead of CrossFade if you want it to really play and not behave like the animation was not enabled
		Speed = 0;
        crystalMats[xmGameData.selectPlayerId].enabled = true;

        currentPlayer.animation.Play("friforce");
		t.parent = TriforceBone;
		t.localPosition = new Vector3 (-0.88f, -0.97f, -0.16f);
		t.localEulerAngles = new Vector3 (50.2f,6.76f,56.4f);
		
		FacePoint(Camera.mainCamera.transform.position);
		
		if(CritterEscape.CameraController != null)
			CritterEscape.CameraController.AnimateTriforceZoom();
		
		// Clearing the drawn path and refreshing the line stops path-following movement.
		if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
		{
			CritterEscape.ActiveLineDrawer.Path.Clear();
			CritterEscape.ActiveLineDrawer.CamTarget.renderer.enabled = false;
			CritterEscape.ActiveLineDrawer.UpdateCritterPath();
		}
	}

    /// <summary>
    /// The same as DoTriforceAnim, minus the mighty muck renderer swap and the camera zoom.
    /// </summary>
    public void DoBonusTriforceAnim(Transform t)
    {
        //takes control away from the player and plays a special animation where the critter shows off the triforce and then changes
        IsFrozen = true;
        HulkStop();
        //must use Play instead of CrossFade if you want it to really play and not behave like the animation was not enabled
        Speed = 0;
        crystalMats[xmGameData.selectPlayerId].enabled = true;

        currentPlayer.animation.Play("friforce");
        t.parent = TriforceBone;
        t.localPosition = new Vector3(-0.88f, -0.97f, -0.16f);
        t.localEulerAngles = new Vector3(50.2f, 6.76f, 56.4f);

        FacePoint(Camera.mainCamera.transform.position);

        if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
        {
            CritterEscape.ActiveLineDrawer.Path.Clear();
            CritterEscape.ActiveLineDrawer.CamTarget.renderer.enabled = false;
            CritterEscape.ActiveLineDrawer.UpdateCritterPath();
        }
    }

	
	/// <summary>
	/// Started by name with t as its argument, so it can also be stopped by that name.
	/// </summary>
	public void DoTriforceAnimTemp(Transform t)
	{
		//instantly animates the critter by itself with the ability to paniamte other actions while the critter is triforced out
		StartCoroutine("ActivateDoTriforceAnimTemp", t);
	}
	
	private IEnumerator ActivateDoTriforceAnimTemp(Transform t)
	{
		// Speed is saved so it can be put back after the 3 s pose.
		float savedSpeed = Speed;
		IsFrozen = true;
		Speed = 0;
		
		HulkStop();
		
		if(MightyMuckActive)
		{
			DisableRenderers(CachedMightyMuckRenderers);
			DisableRenderers(CachedHulkRenderers);
			EnableRenderers(CachedCritterRenderers);
			EnableRenderers(HelmetRenderers);
            
            WelkHat.enabled = false;
		}
		
		// The clip plays on CachedCritterModel rather than on currentPlayer.
		CachedCritterModel.animation.Play("triforce");
		t.parent = TriforceBone;
		t.localPosition = new Vector3 (-0.88f, -0.97f, -0.16f);
		t.localEulerAngles = new Vector3 (50.2f,6.76f,56.4f);
		
		FacePoint(Camera.mainCamera.transform.position);
		
		if(CritterEscape.CameraController != null)
			CritterEscape.CameraController.AnimateZoomToCritter(3.0f);
		
		if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
		{
			CritterEscape.ActiveLineDrawer.Path.Clear();
			CritterEscape.ActiveLineDrawer.CamTarget.renderer.enabled = false;
			CritterEscape.ActiveLineDrawer.UpdateCritterPath();
		}
		
		yield return new WaitForSeconds(3.0f);
		
		// After 3 s the triforce object is destroyed and control returns. Mighty muck renderers
		// are restored, or infinite hulk is reapplied because HulkStop ended it.
		Destroy(t.gameObject);
		
		IsFrozen = false;
		
		Speed = savedSpeed;
		
		if(MightyMuckActive)
		{
			DisableRenderers(CachedCritterRenderers);
			DisableRenderers(HelmetRenderers);
            
            DisableRenderers(CachedHulkRenderers);
            EnableRenderers(CachedMightyMuckRenderers);
		}
		else if(InfiniHulkActive)
		{
			ActivateInfiniHulk();
		}
	}
	
	
	/// <summary>
	/// The poof is placed 2 units from the critter toward the main camera and parented to the
	/// critter.
	/// </summary>
	private void AddPoofEffect()
	{
		GameObject go = (GameObject)Instantiate(CritterEscape.PoofPrefab);
		Vector3 diff = (Camera.mainCamera.transform.position - CachedTransform.position).normalized;
		go.transform.position = CachedTransform.position + diff * 2.0f;
		go.transform.parent = CachedTransform;
	}
	
	private void AddTransformEffect()
	{
        GameObject go = (GameObject)Instantiate(Resources.Load("Effects/Transform"));
		go.transform.position = CachedTransform.position;
		go.transform.parent = CachedTransform;
	}


    //coroutine that loops to play the player walking sounds
    IEnumerator FootstepsRoutine()
	{
		// The loop ends for good on death, under mighty muck, or from the start in chapter 5; only
		// OnInitialized starts it.
		while( !HasDied && CritterEscape.CurrentChapter != 5 && !MightyMuckActive)
		{
	        //speed is multiplied by a mod on occasion, depending on the hat used
			if((Speed + BonusSpeed) * SpeedMod > 0.7f)
			{
				//if our speed is great than or less than the default speed of the AI, we should adjust our footstep times accordingly - playing them faster or slower
				float stepDelayScale = RunSpeed / (Speed + BonusSpeed);
				
				// Steps are silent while idle, in stealth, outside gameplay or with the Ninja hat,
				// but the delay below still applies. Example: RunSpeed 10 with Speed + BonusSpeed
				// 20 gives stepDelayScale 0.5, so normal steps come every 0.15 s.
				if(!IsIdle && !StealthMode && CritterEscape.GameplayActive && CritterEscape.ActiveHat != "Ninja")
				{
					if(HulkMode)
					{
                        isHulkStep1 = !isHulkStep1;
						if(isHulkStep1)
						    CritterEscape.PlaySound(sHulkStep1, Vector3.zero);
                        else
                            CritterEscape.PlaySound(sHulkStep2, Vector3.zero);
                       
						// Hulk steps wait 0.2 s on top of the shared 0.3 s below, for 0.5 s times
						// stepDelayScale in total.
						yield return new WaitForSeconds(0.2f * stepDelayScale);
					}	
					else
					{
						CritterEscape.PlaySound(GetRandomFootStep(), Vector3.zero, 0.45f);
					}
				}

				yield return new WaitForSeconds(0.3f * stepDelayScale);
			}
			else
			{
				// Below the 0.7 threshold the loop checks again on the next frame.
				yield return null;
			}
		}
	}
	
	private AudioClip GetRandomFootStep()
	{
		// Incrementing Random.seed reseeds Unity's shared generator before each pick.
		Random.seed ++;
				
		// The integer Range excludes its upper bound, so the result is 1 to 5 and the default case
		// is reached only for 5.
		int stepNum =  Random.Range(1, 6);
				
		switch(stepNum)
		{
		case 1:
			return sFootstep1;
		case 2:
			return sFootstep2;
		case 3:
			return sFootstep3;
		case 4:
            return sFootstep4;
        default:
            return sFootstep5; 
		}
	}
	
	public override void OnEnterFrame()
	{
		base.OnEnterFrame();
		
		// In chapter 6 the critter tilts to match the ground. A ray cast 10 units down against the
		// collision and static layers gives a surface normal, and the rotation aligns up with it
		// while keeping the current yaw.
		if(CritterEscape.CurrentChapter == 6)
		{
			int layerMask = (1 << REGame.CollisionLayer);
	        layerMask |= (1 << REGame.StaticObjectsLayer);
			RaycastHit hit;
			if (Physics.Raycast(CachedTransform.position, -CachedTransform.up, out hit, 10, layerMask))
	        {
	            Quaternion q = Quaternion.FromToRotation(Vector3.up, hit.normal);
	            CachedTransform.rotation = ((q) * Quaternion.AngleAxis(CachedTransform.rotation.eulerAngles.y, Vector3.up));
			}
		}
		
		// Until the first move, the level timer keeps restarting and its paused time stays at 0.
		if(!hasMoved)
		{
			CritterEscape.TimeLevelStarted = Time.time;
			CritterEscape.TimeLevelPaused = 0;
		}
	}
	
	/// <summary>
	/// Height is ignored: the direction is flattened and normalised, so each frame covers (Speed +
	/// BonusSpeed) × SpeedMod × deltaTime.
	/// </summary>
	public override void AdvanceTowardPoint(Vector3 thePosition)
	{
		Vector3 theDir = thePosition - CachedTransform.position;
		theDir.y = 0;
		theDir.Normalize();
		
		if(RotatesTowardDestination)
		{
			TurnTowardPoint(thePosition);
		}
		
		if( CC )
		{
			// Path drawing and chapter 6 move directly, with no distance totals and no slide.
			if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing 
            || CritterEscape.CurrentChapter == 6)
			{
				CC.Move(theDir * (Speed + BonusSpeed) * SpeedMod * Time.deltaTime);
			}
			else
			{
				Vector3 prevPos = CachedTransform.position;
				
				// Both distance totals add the requested step, not what was actually covered when
				// a move is blocked.
				float stepLength = (Speed + BonusSpeed) * SpeedMod * Time.deltaTime;
				CC.Move(theDir * stepLength);

				CritterEscape.TotalDistanceTraveled += stepLength;
				DistanceTraveled += stepLength;
				
				// A blocked move covers less than the requested step. When under 90% of the
				// squared length is achieved, a slide of 0.7 × stepLength × (1 − delta) is added along
				// the actual movement. For example, delta 0.5 adds 0.35 × stepLength.
				float dSqrMag = Mathf.Abs((CachedTransform.position - prevPos).sqrMagnitude);
				
				// If stepLength is 0, this divides by zero and yields NaN, and the NaN comparison skips
				// the slide.
				float delta = dSqrMag / (stepLength * stepLength);
				if(delta < 0.9f){
					Vector3 slideDirection = (CachedTransform.position - prevPos).normalized;
					CC.Move((slideDirection * 0.7f) * stepLength * (1 - delta));
				}
			}
		}
	}

	public void ActivateHat(string type)
	{
		// The first call comes from Start, with no earlier hat on this critter to take off.
		if(!FirstHatLoad)
		{
			// DeactivateHat reads the current ActiveHat before it is overwritten below. Winged
			// subtracts 4 there and adds 4 back here when the new hat is Winged, so Winged to
			// Winged leaves Speed unchanged.
			DeactivateHat(CritterEscape.ActiveHat);
			if(type == "Winged")
			{
				Speed += 4;
			}
		}
		FirstHatLoad = false;
		CritterEscape.ActiveHat = type;
		// Hats not listed here, such as Ninja or Winged, only update ActiveHat and any speed
		// change above.
		switch(type)
		{
			case "Clown":
				CritterEscape.SetTheme(CritterEscape.sClownTheme);
				break;
			case "Cowboy":
				CritterEscape.SetTheme(CritterEscape.sCowboyTheme);
				break;
			case "Fruit":
				CritterEscape.SetTheme(CritterEscape.sFruitTheme);
				break;
			case "Headphones":
				CritterEscape.SetTheme(CritterEscape.sHeadphonesTheme);
				break;
			case "Tophat":
				CritterEscape.SetTheme(CritterEscape.sTophatTheme);
				break;
			case "Viking":
				CritterEscape.SetTheme(CritterEscape.sVikingTheme);
				break;
			case "Ninjette":
				CritterEscape.SetTheme(CritterEscape.sNinjetteTheme);
				break;
			case "Brutus":
				CritterEscape.SetTheme(CritterEscape.sBrutusTheme);
				break;
			case "Santa":
				CritterEscape.SetTheme(CritterEscape.sHolidayTheme);
				break;
			case "Pirate":
				CritterEscape.SetTheme(CritterEscape.sPirateTheme);
				break;
			case "Goggles":
				// Goggles set a HUD flag instead of a theme; DeactivateHat clears it.
				HUD.CrystalGogglesActive = true;
				break;
		}
	}

	//deactivate the hat - only used with critters that have special gameobject on them.
	//Some prefabs include a specific hatobject that is switched on and off, its the easiest way to keep hat behavior on the critter itself in one place
	private void DeactivateHat(string type)
	{
		Debug.Log("Deactivating Hat: " + type);
		// Theme hats reset the theme to base. Hazmat and Ninja restore BaseCritterMaterial when
		// PrimaryCritterRenderer is set, and Ninja also resets EnemyViewMod to 1.
		switch(type)
		{
          case "Clown":
				CritterEscape.SetThemeToBase();
				break;
		  case "Cowboy":
				CritterEscape.SetThemeToBase();
				break;
			case "Fire":
				break;
			case "Fruit":
				CritterEscape.SetThemeToBase();
				break;
			case "Hazmat":
				if(PrimaryCritterRenderer != null)
				{
					PrimaryCritterRenderer.material = BaseCritterMaterial;				
				}
				break;
			case "Headphones":
				CritterEscape.SetThemeToBase();
				break;
			case "Kilowatt":
				break;
			case "Nerd":
				break;
			case "Ninja":
				if(PrimaryCritterRenderer != null)
				{
					PrimaryCritterRenderer.material = BaseCritterMaterial;				
				}

				CritterEscape.EnemyViewMod = 1;
				
				break;
			case "Tophat":
				CritterEscape.SetThemeToBase();
				break;
			case "Viking":
				CritterEscape.SetThemeToBase();
				break;
			case "Winged":
				Speed -= 4;
				break;
				case "Ninjette":
                   CritterEscape.SetThemeToBase();
				   break;
				   case "Brutus":
                   CritterEscape.SetThemeToBase();
				   break; 
			   case "Santa":
                   CritterEscape.SetThemeToBase();
				   break;
			   case "Pirate":
                   CritterEscape.SetThemeToBase();
				   break;
			       case "Goggles":
				   
				   HUD.CrystalGogglesActive = false;
                   break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Replaces the helmet with a loaded prefab at the same position, rotation, parent and name.
	/// Stealth colour is reapplied through SetMaterialColor, which recolours the selected model,
	/// and the new helmet is hidden during hulk, mighty muck or disguise. Nothing happens without a
	/// Helmet.
	/// </summary>
	private void SwitchHats(string path)
	{
		if(Helmet != null)
		{
			
			GameObject go = (GameObject)Instantiate(Resources.Load(path));
			
			if(go != null)
			{
				go.transform.position = Helmet.transform.position;
				go.transform.rotation = Helmet.transform.rotation;
				go.transform.parent = Helmet.transform.parent;
				go.name = Helmet.name;
				
				Destroy(Helmet.gameObject);
				
				Helmet = go;
				
				// Inactive children are included so later enable and disable calls reach every
				// helmet part.
				HelmetRenderers = Helmet.GetComponentsInChildren<Renderer>(true);
				
				if(StealthMode)
				{
					SetMaterialColor(GhostColor);	
				}
				
				if(HulkMode || MightyMuckActive)
				{
                    DisableRenderers(HelmetRenderers);
				}
				if(DisguiseMode)
					DisableRenderers(HelmetRenderers);
			}
		}
	}
}
