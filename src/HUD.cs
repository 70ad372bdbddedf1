/*
 * Draws and drives an in-game touch HUD: a pause button, a virtual joystick ring with a movable
 * knob, a full-screen fader and an alarm overlay, plus powerup purchase buttons. Setup builds the
 * sprites on their own layer and must run before the MonoBehaviour's coroutines first touch them.
 * Each frame an end-of-frame coroutine reads the primary mouse or touch button, turns press, hold
 * and release into focus, touch and magnitude values on CritterEscape, and repositions the
 * joystick sprites to match. A second coroutine calls Redraw every half second, so layout tracks
 * screen size and the hide toggle. Most state is static and shared with other classes through
 * CritterEscape and GUIAtlas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUD : MonoBehaviour {
	
	/// <summary>
	/// Shared across scenes; every pointer is moved once per frame by CoroutineUpdate and cleared
	/// by Close, but the list itself is never emptied here.
	/// </summary>
	public static List<HUDPointer> EnemyPointers = new List<HUDPointer>();
	public static Sprite GoggleOverlay;
	public static Sprite Alarm;
	public static Sprite Fader;
	public static Sprite Pause;
	public static Sprite ChallengeStar;
	public static Sprite Joystick;
	public static Sprite JoystickToggle;
	public static Sprite AnimStar;
	public static Sprite Crystal;
	public static Sprite Present;
	public static Sprite ChallengeName;
	
	public static Sprite Lightning_Button;
	public static Sprite Lightning_Image;
	public static TextLabel Lightning_Cost;
	public static Sprite Ghost_Button;
	public static Sprite Ghost_Image;
	public static TextLabel Ghost_Cost;
	public static Sprite Beaker_Button;
	public static Sprite Beaker_Image;
	public static TextLabel Beaker_Cost;
	public static Sprite WelkHat_Button;
	public static Sprite WelkHat_Image;
	public static TextLabel WelkHat_Cost;
	public static TextLabel CurrencyCounter;
	
	public static TextLabel LevelText;
	public static TextLabel CoinText;
	public static TextLabel ChallengeText;
	
	/// <summary>
	/// True from the frame a press begins until the frame it ends; UpdateJoystick and
	/// UpdateJoystickToggle hide the stick sprites when it is false in the joystick schemes.
	/// </summary>
	public static bool DFocused = false;
	/// <summary>
	/// Purchase flags are set by the Purchase coroutines and read by UpdatePurchaseButtons; Setup
	/// does not reset them, so they persist as long as the static class does.
	/// </summary>
	public static bool DidPurchaseRampage = false;
	public static bool DidPurchaseFlash = false;
	public static bool DidPurchaseGhost = false;
	public static bool DidPurchaseWelkHat = false;
	public static bool LastActive = false;
	
	public static bool HideHudElements = false;
	public static bool FadeOutChallengeText = false;
	public static bool DelayCompleted = false;
	/// <summary>
	/// Knob travel limit in base-resolution pixels before aspect scaling.
	/// </summary>
	public static float JoystickRadius = 80;
	/// <summary>
	/// Squared, aspect-scaled form of JoystickRadius, filled in by Setup so it can be compared
	/// directly with sqrMagnitude.
	/// </summary>
	public static float AdjustedJoystickRadius = 0;
	/// <summary>
	/// Squared drag distance at full stick deflection, scaled with screen width by Setup; DoClick
	/// divides by it to get DMagnitude.
	/// </summary>
	public static float AdjAspectDiv = 0;

	protected Vector2 LastTouchPosition;
	/// <summary>
	/// Holds "pending" while a purchase coroutine runs and "no" otherwise.
	/// </summary>
	protected string isConfirmingPickupPurchase = "no";
	/// <summary>
	/// Press and release positions in top-left-origin screen coordinates, as built by DoClick.
	/// </summary>
	protected Vector2 mouseDown, mouseUp;
	protected bool mouseDownLastFrame = false, mouseDownThisFrame = false;
	/// <summary>
	/// Seconds a press must last before it counts as a hold rather than a swipe.
	/// </summary>
	protected float SwipeTime = .5f;
	/// <summary>
	/// Seconds the current press has been held; only advanced in DoClick's single-finger branch.
	/// </summary>
	protected float DTimer;
	// Added for collecting crystal goggles powerup
	public static bool CrystalGogglesActive = false;

	
	/// <summary>
	/// Assigned in Start, so it is still null during Awake and for any code that runs before this
	/// component starts.
	/// </summary>
	public static HUD instance;
	
	/// <summary>
	/// Builds the HUD sprites on a new layer and returns that layer id. Sprites are pushed in
	/// creation order: pause, joystick ring, knob, fader, then the alarm overlay.
	/// </summary>
	public static int Setup() {
		// Loading the material path by language picks the atlas whose text matches
		// CritterEscape.CurrentLanguage; the same material backs every sprite made here.
		int HUDLayer = SpriteCollection.AddLayer();
		Material HUDMat = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mHUDAtlas_" + CritterEscape.CurrentLanguage) as Material;

		Pause = new Sprite( HUDMat );
		SpriteCollection.PushBack( HUDLayer, Pause );
		Pause.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_PauseButton );
		
		// A selected chapter of zero means nothing was picked, so play falls back to chapter 1,
		// level 1.
		if(xmGameData.selectChapterNum!=0){
			CritterEscape.CurrentChapter = xmGameData.selectChapterNum;
			CritterEscape.CurrentLevel = xmGameData.selectLevelNum;
		}else{
			CritterEscape.CurrentChapter = 1;
			CritterEscape.CurrentLevel = 1;
		}

		Joystick = new Sprite( HUDMat );
		SpriteCollection.PushBack( HUDLayer, Joystick );
		Joystick.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_LargeDPadCircle );
		JoystickToggle = new Sprite( HUDMat );
		SpriteCollection.PushBack( HUDLayer, JoystickToggle );
		JoystickToggle.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_SmallDPadCircle );
		
		Fader = new Sprite( HUDMat );
		SpriteCollection.PushBack( HUDLayer, Fader );
		Fader.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_Fader );
		
		Alarm = new Sprite( HUDMat );
		SpriteCollection.PushBack( HUDLayer, Alarm );
		Alarm.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_AlarmOverlay );
		// The alarm overlay covers the whole screen but starts fully transparent.
		Alarm.ScreenPosition = new Rect( 0, 0, Screen.width, Screen.height );
		Alarm.Alpha = 0;
		
		// Only these interaction flags are reset per Setup; purchase flags and
		// CrystalGogglesActive keep their previous values.
		DFocused = false;
		LastActive = false;
		HideHudElements = false;
		FadeOutChallengeText = false;
		DelayCompleted = false;
		//assume 1 to 1 square aspect
		AdjustedJoystickRadius = Mathf.Pow( JoystickRadius * ( GUIAtlas.AspectMod.x + GUIAtlas.AspectMod.y ) * .5f, 2 );
		// Grows linearly with screen width relative to the base resolution: a screen twice the
		// base width gives 6000 * 2 = 12000.
		AdjAspectDiv = 6000 * (Screen.width / CritterEscape.BaseResolution.x);
		
		// Lays out the freshly created sprites once so they are positioned before the first
		// refresh tick.
		Redraw( Screen.width, Screen.height );
		
		return HUDLayer;
	}

	public static void UpdateCurrencyCounter() {
	}

	public static void Redraw( int screenWidth, int screenHeight ) {
		// Hiding only zeroes alpha on the pause button and stick sprites; the fader and alarm are
		// left as they are.
		if( HideHudElements == true ) {
			Pause.Alpha = 0;
			Joystick.Alpha = 0;
			JoystickToggle.Alpha = 0;
		} else {
			Fader.ScreenPosition = new Rect( 0, 0, screenWidth, screenHeight );
			// Pinned 10 pixels from the top-left corner, sized from its atlas rect scaled per axis
			// by AspectMod.
			Pause.ScreenPosition = new Rect( 10, 10, Pause.TexturePosition.width * GUIAtlas.AspectMod.x, Pause.TexturePosition.height * GUIAtlas.AspectMod.y );
			// Because CoroutineRefresh calls this every half second, any other change to the pause
			// alpha is overwritten on the next tick unless the HUD is hidden.
			Pause.Alpha = 1;
			UpdateJoystick();
			UpdateJoystickToggle();
		}
	}
	
	public static void FoundCrystal() {
		Debug.Log( "Found Crystal" );
		// Only records the pickup on xmGameData; no HUD sprite is changed here.
		xmGameData.getCrystal = true;
		
		
	}
	
	public static void FoundPresent() {
		Present.Alpha = 1;
		// Makes the present visible and scales it from 0 to 1 with an elastic curve over one
		// second.
		SelrolinGUIInterpolation.InterpolateGUI( Present, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), 1 );
	}
	
	public static void UpdateJoystick() {
		// In joystick schemes the ring appears only while a press is active, centred on DFocus; a
		// zero-size rect hides it.
		if( CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed || CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickLoose ) {
			if( DFocused == true ) {
				Joystick.ScreenPosition = new Rect( CritterEscape.DFocus.x - Joystick.TexturePosition.width * .5f * GUIAtlas.AspectMod.x, CritterEscape.DFocus.y - Joystick.TexturePosition.height * .5f * GUIAtlas.AspectMod.y, Joystick.TexturePosition.width * GUIAtlas.AspectMod.x, Joystick.TexturePosition.height * GUIAtlas.AspectMod.y );
			} else {
				Joystick.ScreenPosition = new Rect( 0, 0, 0, 0 );
			}
		} else if( CritterEscape.ControlScheme == CritterEscape.ControlSchemes.DPadLeft || CritterEscape.ControlScheme == CritterEscape.ControlSchemes.DPadRight ) {
			Joystick.ScreenPosition = new Rect( CritterEscape.DFocus.x - Joystick.TexturePosition.width * .5f * GUIAtlas.AspectMod.x, CritterEscape.DFocus.y - Joystick.TexturePosition.height * .5f * GUIAtlas.AspectMod.y, Joystick.TexturePosition.width * GUIAtlas.AspectMod.x, Joystick.TexturePosition.height * GUIAtlas.AspectMod.y );
		} else {
			Joystick.ScreenPosition = new Rect( 0, 0, 0, 0 );
		}
	}
	
	public static void UpdateJoystickToggle() {
		// While hidden, the knob keeps its last rect; only its alpha, set elsewhere, keeps it
		// invisible.
		if( HideHudElements == false ) {
			if( CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed ) {
				if( DFocused == true ) {
					float LengthSquared = ( CritterEscape.DFocus - CritterEscape.DTouch ).sqrMagnitude;
					// Past the radius, the knob is clamped to the ring edge along the
					// focus-to-touch line. Example with AspectMod (1,1): DFocus (100,100), DTouch
					// (300,100) gives 40000 > 6400, direction (-1,0), so SticksX = 100 - (-1 * 80)
					// = 180 and the knob centres at (180,100).
					if( LengthSquared > AdjustedJoystickRadius ) {
						Vector2 SticksDirection = new Vector2( CritterEscape.DFocus.x - CritterEscape.DTouch.x, CritterEscape.DFocus.y - CritterEscape.DTouch.y ).normalized;
						float SticksX = CritterEscape.DFocus.x - SticksDirection.x * JoystickRadius * GUIAtlas.AspectMod.x;
						float SticksY = CritterEscape.DFocus.y - SticksDirection.y * JoystickRadius * GUIAtlas.AspectMod.y;
						JoystickToggle.ScreenPosition = new Rect( SticksX - JoystickToggle.TexturePosition.width * .5f * GUIAtlas.AspectMod.x, SticksY - JoystickToggle.TexturePosition.height * .5f * GUIAtlas.AspectMod.y, JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y );
					} else {
						// Inside the radius, the knob sits centred on the touch point.
						JoystickToggle.ScreenPosition = new Rect( CritterEscape.DTouch.x - JoystickToggle.TexturePosition.width * .5f * GUIAtlas.AspectMod.x, CritterEscape.DTouch.y - JoystickToggle.TexturePosition.height * .5f * GUIAtlas.AspectMod.y, JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y );
					}
				} else {
					JoystickToggle.ScreenPosition = new Rect( 0, 0, 0, 0 );
				}
			} else if( CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickLoose ) {
				// The loose scheme never clamps: the knob follows the finger however far it goes.
				if( DFocused == true ) {
					JoystickToggle.ScreenPosition = new Rect( CritterEscape.DTouch.x - JoystickToggle.TexturePosition.width * .5f * GUIAtlas.AspectMod.x, CritterEscape.DTouch.y - JoystickToggle.TexturePosition.height * .5f * GUIAtlas.AspectMod.y, JoystickToggle.TexturePosition.width * GUIAtlas.AspectMod.x, JoystickToggle.TexturePosition.height * GUIAtlas.AspectMod.y );
				} else {
					JoystickToggle.ScreenPosition = new Rect( 0, 0, 0, 0 );
				}
			} else {
				JoystickToggle.ScreenPosition = new Rect( 0, 0, 0, 0 );
			}
		}
		
	}
	
	public static void Close() {
		// Clears each pointer but leaves the list populated, so the same pointers remain in
		// EnemyPointers afterwards.
		foreach ( HUDPointer p in EnemyPointers ){
			p.Clear();
		}
		Pickup_TacoG.CrystalGogglesDeactivated ();
	}

	/// <summary>
	/// Starts the per-frame input loop, the half-second layout refresh and the one-second ready
	/// delay; the first two use static sprites, so Setup must have created them by the end of this
	/// frame.
	/// </summary>
	void Awake()
	{
		LastTouchPosition = new Vector2( 0, 0 );
		DTimer= 0;
			StartCoroutine( CoroutineUpdate() );
			StartCoroutine( CoroutineRefresh() );
			StartCoroutine( ReadyDelay() );
	}
	
	void Start() {
		instance = this;
		LastTouchPosition = new Vector2( 0, 0 );
		DTimer= 0;
		// Call the goggles powerup routine as needed
		if (CrystalGogglesActive == true)
		{
			// Runs the goggle glow only if the powerup flag was already set when this component
			// started.
			StartCoroutine( GoggleGlowRoutine());	
		}

	}
	
	IEnumerator CoroutineUpdate()
	{
		while(true)
		{
		
		// Waiting for end of frame runs input handling and pointer updates after the frame's other
		// updates.
		yield return new WaitForEndOfFrame();
			
			DoUpdate();
            foreach( HUDPointer p in EnemyPointers ){
                p.UpdatePosition();
            }
		}
	}
	
	IEnumerator ReadyDelay()
	{
		// DelayCompleted turns true one scaled-time second after Awake, so it stays false longer
		// if time scale is reduced.
		DelayCompleted = false;
		yield return new WaitForSeconds(1f);
		DelayCompleted = true;
	}

	void DoUpdate() {
		// Capturing this frame's button state before DoClick and storing it as last frame's
		// afterwards is what lets DoClick detect press and release edges; swapping the order would
		// hide every edge.
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		DoClick();
		mouseDownLastFrame = mouseDownThisFrame;

		// The fader alpha is copied from CritterEscape each frame rather than animated here.
		Fader.Alpha = CritterEscape.LevelFadeAlpha;


	}
	
	public static void ToggleHudDisplay() {
		Debug.Log("Toggling Hud Visibility");
		// Redraw is called at once so the change shows without waiting for the refresh tick.
		HideHudElements = !HideHudElements;
		Redraw(Screen.width, Screen.height);
	}
	
	IEnumerator CoroutineRefresh() {
		while(true){
		yield return new WaitForSeconds(.5f);
		Redraw( Screen.width, Screen.height );
		}
	}
	
	public void DoClick() {
		// Flips y because Input.mousePosition has its origin at the bottom-left while sprite rects
		// here use the top-left.
		Vector2 newTouch = new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y );
		// Press edge: movement momentum stops, the hold timer restarts, and in joystick schemes
		// the stick centre jumps to the finger.
		if( mouseDownLastFrame == false && mouseDownThisFrame == true ) {
			mouseDown = new Vector2( newTouch.x, newTouch.y );
			CritterEscape.ContinueMoving = false;
			DTimer = 0;
			DFocused = true;		
			if( CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed || CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickLoose ) {
				CritterEscape.DFocus = new Vector2( newTouch.x, newTouch.y );
				UpdateJoystick();
			}
		}
		// Release edge: a press held at least SwipeTime stops continued movement; a shorter one
		// leaves whatever swipe state it set.
		if( mouseDownLastFrame == true && mouseDownThisFrame == false ) {
			mouseUp = new Vector2( newTouch.x, newTouch.y );
			if( DTimer >= SwipeTime ) {
				CritterEscape.ContinueMoving = false;
			}
			DFocused = false;
			UpdateJoystick();
			UpdateJoystickToggle();
		}
		// Path drawing skips all stick logic, so DTimer never advances and LastTouchPosition is
		// never refreshed in that scheme.
		if( CritterEscape.ControlScheme != CritterEscape.ControlSchemes.PathDrawing ) {
			// Once a hold passes SwipeTime, continued movement is cancelled on every frame it
			// stays down.
			if( DFocused == true && DTimer >= SwipeTime ) {
				CritterEscape.ContinueMoving = false;
			}
			bool UsingTwoFinger = false;	
			// Exactly two touches counts as two-finger; one or three or more take the
			// single-finger path.
			if( Input.touchCount == 2 ) {			
				UsingTwoFinger = true;
			}
			if( DFocused == true ) {
				if( UsingTwoFinger == false ) {
					DTimer += Time.deltaTime;
					// A swipe can only start during the first SwipeTime seconds: a frame-to-frame
					// move whose squared length exceeds 5 (over about 2.2 pixels) turns continued
					// movement on.
					if( CritterEscape.Setting_SwipeEnabled == true && DTimer < SwipeTime ) { // Can't trip SlowToStop unless we begin swiping
						if( Mathf.Abs( ( LastTouchPosition - newTouch ).sqrMagnitude ) > 5 ) {
							CritterEscape.ContinueMoving = true;
						}
					}
					CritterEscape.DTouch = new Vector2( newTouch.x, newTouch.y );
					float lengthSquared = ( CritterEscape.DTouch - CritterEscape.DFocus ).sqrMagnitude;
					if( HideHudElements == false ) {
						Joystick.Alpha = .6f;
						JoystickToggle.Alpha = .6f;
					}
					// Without a fixed D-pad, once the drag is past full deflection the centre
					// drifts toward the finger by deltaTime times the offset each frame; at 0.02 s
					// and a 200 pixel offset it moves 4 pixels.
					if( CritterEscape.Setting_FixedDPad == false ) {
						if( lengthSquared > AdjAspectDiv) {
							CritterEscape.DFocus -= ( CritterEscape.DFocus - CritterEscape.DTouch ) * Time.deltaTime;
							UpdateJoystick();
						}
					}
					// Clamping means DMagnitude never exceeds 1.
					if( lengthSquared > AdjAspectDiv) {
						lengthSquared = AdjAspectDiv;
					}
					CritterEscape.DMagnitude = lengthSquared / AdjAspectDiv;
					// Rounds up to the next tenth. With AdjAspectDiv 6000 and a squared length of
					// 1500: 1500 / 6000 = 0.25, ceil(2.5) = 3, so DMagnitude = 0.3. The ratio uses
					// squared distance, so half the full drag length gives 0.25, not 0.5.
					CritterEscape.DMagnitude = Mathf.Ceil( CritterEscape.DMagnitude * 10 ) * .1f;
					UpdateJoystickToggle();
				} else {
					// Two fingers zero the stick by putting the touch on the focus and hide both
					// stick sprites.
					CritterEscape.DTouch = CritterEscape.DFocus;
					Joystick.Alpha = 0;
					JoystickToggle.Alpha = 0;
				}
			}
			LastTouchPosition = new Vector2( newTouch.x, newTouch.y );
		}
		
	}
	
	/// <summary>
	/// Maps a challenge or message key to its atlas rect; keys are case-sensitive, and any unknown
	/// key returns an empty zero rect.
	/// </summary>
	static Rect GetRectForText( string txt ) {
		switch( txt ) {
			case "challenge":
				return GUIAtlas.HUDAtlas_TEXT_Challenge;
			case "training":
				return GUIAtlas.HUDAtlas_TEXT_Training;
			case "usethiscrystal":
				return GUIAtlas.HUDAtlas_TEXT_UseThisCrystal;
			case "youareoutofcrystals":
				return GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals;
			case "needmorecrystals":
				return GUIAtlas.HUDAtlas_TEXT_NeedMoreCrystals;
			case "sneaky":
				return GUIAtlas.HUDAtlas_TEXT_Sneaky;
			case "sneakyDesc":
				return GUIAtlas.HUDAtlas_TEXT_EscapeWithoutBeingDetected;
			case "showoff":
				return GUIAtlas.HUDAtlas_TEXT_Showoff;
			case "showoffDesc":
				return GUIAtlas.HUDAtlas_TEXT_AlertAllCaptorsAndEscape;
			case "speedy":
				return GUIAtlas.HUDAtlas_TEXT_Speedy;
			case "speedyDesc":
				return GUIAtlas.HUDAtlas_TEXT_EscapeBeforeTheTimerExpires;
			case "risky":
				return GUIAtlas.HUDAtlas_TEXT_Risky;
			case "riskyDesc":
				return GUIAtlas.HUDAtlas_TEXT_EscapeWithoutUsingAnyItems;
			case "heroic":
				return GUIAtlas.HUDAtlas_TEXT_Heroic;
			case "heroicDesc":
				return GUIAtlas.HUDAtlas_TEXT_RescueAllCrittersAndEscape;
			case "bonus":
				return GUIAtlas.HUDAtlas_TEXT_Bonus;
			case "bonusDesc":
				return GUIAtlas.HUDAtlas_TEXT_Collect_All_The_Crystals;
			case "butterflies":
				return GUIAtlas.HUDAtlas_TEXT_Butterflies;
			case "butterfliesDesc":
				return GUIAtlas.HUDAtlas_TEXT_Collect_The_Butterflies;
			case "bully":
				return GUIAtlas.HUDAtlas_TEXT_Clobber;
			case "bullyDesc":
				return GUIAtlas.HUDAtlas_TEXT_KnockOutAllCaptorsAndEscape;
			case "greedy":
				return GUIAtlas.HUDAtlas_TEXT_Greedy;
			case "greedyDesc":
				return GUIAtlas.HUDAtlas_TEXT_CollectAllItemsAndEscape;
			case "clever":
				return GUIAtlas.HUDAtlas_TEXT_Clever;
			case "cleverDesc":
				return GUIAtlas.HUDAtlas_TEXT_KnockOutAllCaptorsAndEscape;
			default:
				return new Rect();
		}
	}
	
	IEnumerator GoggleGlowRoutine(){
		// Fades the goggle overlay from 0 to 1 alpha over 0.3 seconds, then activates the goggles
		// 0.05 seconds into that fade.
		SelrolinGUIInterpolation.InterpolateGUI( GoggleOverlay, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		yield return new WaitForSeconds(.05f);
		Pickup_TacoG.CrystalGogglesActivated();
	}
	
	IEnumerator PurchaseRampage() {
		// Each Purchase coroutine marks the purchase pending, sets its flag, activates the effect,
		// adds the cost to the spent total, refreshes buttons, then pops the icon out and back
		// before clearing the pending state.
		isConfirmingPickupPurchase = "pending";
		CritterEscape.PlaySound( CritterEscape.sPurchase, Vector3.zero );
		DidPurchaseRampage = true;
		CritterEscape.Player.ActivateInfiniHulk();
		// The cost is added to PlayerCrystalsSpent; PlayerCrystals itself is not changed here.
		CritterEscape.PlayerCrystalsSpent += CritterEscape.BeakerPurchaseCost;
		UpdateCurrencyCounter();
		StartCoroutine( "AnimateCurrencyCounter" );
		CritterEscape.InAppPurchasesThisSession++;
		CritterEscape.TrackEvent("Purchased Rampage", true);
		// Runs after the flag is set so the button switches to its selected background in this
		// call.
		UpdatePurchaseButtons();
		// Start and end scale are both 1, so the SHORTTHUMP curve alone gives the thump.
		SelrolinGUIInterpolation.InterpolateGUI( Beaker_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3( 1, 0, 0 ), new Vector3( 1, 0, 0 ), 1.2f );
		// The icon doubles in size while fading out over 0.3 seconds.
		SelrolinGUIInterpolation.InterpolateGUI( Beaker_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 2, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( Beaker_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 0, 0, 0 ), .3f );

		// Waiting on real time rather than WaitForSeconds keeps the half-second pause running even
		// when time scale is zero, such as in a paused game.
		float start= Time.realtimeSinceStartup;
		float e= Time.realtimeSinceStartup-start;
		while (e<.5f ){
			e =Time.realtimeSinceStartup-start;
			yield return null;
		}
		
		// After the pause, the icon grows back from 0 to full size and fades back in.
		SelrolinGUIInterpolation.InterpolateGUI( Beaker_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( Beaker_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		isConfirmingPickupPurchase = "no";
		DisablePurchaseDialogue();
	}

	IEnumerator PurchaseGhost() {
		isConfirmingPickupPurchase = "pending";
		CritterEscape.PlaySound( CritterEscape.sPurchase, Vector3.zero );
		DidPurchaseGhost = true;
		CritterEscape.Player.ActivateInfiniGhost();
		CritterEscape.PlayerCrystalsSpent += CritterEscape.GhostPurchaseCost;
		UpdateCurrencyCounter();
		StartCoroutine( "AnimateCurrencyCounter" );
		CritterEscape.InAppPurchasesThisSession++;
		CritterEscape.TrackEvent("Purchased Ghost", true);
		UpdatePurchaseButtons();
		SelrolinGUIInterpolation.InterpolateGUI( Ghost_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3( 1, 0, 0 ), new Vector3( 1, 0, 0 ), 1.2f );
		SelrolinGUIInterpolation.InterpolateGUI( Ghost_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 2, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( Ghost_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 0, 0, 0 ), .3f );

		float start= Time.realtimeSinceStartup;
		float e= Time.realtimeSinceStartup-start;
		while (e<.5f ){
			e =Time.realtimeSinceStartup-start;
			yield return null;
		}
		
		SelrolinGUIInterpolation.InterpolateGUI( Ghost_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( Ghost_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		isConfirmingPickupPurchase = "no";
		DisablePurchaseDialogue();
	}

	IEnumerator PurchaseFlash() {
		isConfirmingPickupPurchase = "pending";
		CritterEscape.PlaySound( CritterEscape.sPurchase, Vector3.zero );
		DidPurchaseFlash = true;
		CritterEscape.Player.ActivateInfiniLightning();
		CritterEscape.PlayerCrystalsSpent += CritterEscape.LightningPurchaseCost;
		UpdateCurrencyCounter();
		StartCoroutine( "AnimateCurrencyCounter" );
		CritterEscape.InAppPurchasesThisSession++;
		CritterEscape.TrackEvent("Purchased Lightning", true);
		UpdatePurchaseButtons();
		SelrolinGUIInterpolation.InterpolateGUI( Lightning_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3( 1, 0, 0 ), new Vector3( 1, 0, 0 ), 1.2f );
		SelrolinGUIInterpolation.InterpolateGUI( Lightning_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 2, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( Lightning_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 0, 0, 0 ), .3f );

		float start= Time.realtimeSinceStartup;
		float e= Time.realtimeSinceStartup-start;
		while (e<.5f ){
			e =Time.realtimeSinceStartup-start;
			yield return null;
		}
		
		SelrolinGUIInterpolation.InterpolateGUI( Lightning_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( Lightning_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		isConfirmingPickupPurchase = "no";
		DisablePurchaseDialogue();
	}
	
	IEnumerator PurchaseWelkHat() {
		isConfirmingPickupPurchase = "pending";
		CritterEscape.PlaySound( CritterEscape.sPurchase, Vector3.zero );
		DidPurchaseWelkHat = true;
		CritterEscape.Player.ActivateInfiniWelkUniform();
		CritterEscape.PlayerCrystalsSpent += CritterEscape.WelkHatPurchaseCost;
		UpdateCurrencyCounter();
		StartCoroutine( "AnimateCurrencyCounter" );
		CritterEscape.InAppPurchasesThisSession++;
		CritterEscape.TrackEvent("Purchased Welk Hat", true);
		UpdatePurchaseButtons();
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3( 1, 0, 0 ), new Vector3( 1, 0, 0 ), 1.2f );
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 2, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 0, 0, 0 ), .3f );

		float start= Time.realtimeSinceStartup;
		float e= Time.realtimeSinceStartup-start;
		while (e<.5f ){
			e =Time.realtimeSinceStartup-start;
			yield return null;
		}
		
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		isConfirmingPickupPurchase = "no";
		DisablePurchaseDialogue();
	}
	
	/// <summary>
	/// Sets all four purchase flags, so every row shows its selected state after
	/// UpdatePurchaseButtons.
	/// </summary>
	IEnumerator PurchaseMightyMuck() {
		isConfirmingPickupPurchase = "pending";
		CritterEscape.PlaySound( CritterEscape.sPurchase, Vector3.zero );
		DidPurchaseFlash = true;
		DidPurchaseGhost = true;
		DidPurchaseRampage = true;
		DidPurchaseWelkHat = true;
		CritterEscape.Player.ActivateMightyMuck();
		CritterEscape.PlayerCrystalsSpent += CritterEscape.MightyMuckPurchaseCost;
		UpdateCurrencyCounter();
		StartCoroutine( "AnimateCurrencyCounter" );
		CritterEscape.InAppPurchasesThisSession++;
		CritterEscape.TrackEvent("Purchased Mighty Muck", true);
		UpdatePurchaseButtons();
		// Reuses the hat button and icon for this purchase's animation.
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3( 1, 0, 0 ), new Vector3( 1, 0, 0 ), 1.2f );
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 2, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 1, 0, 0 ), new Vector3( 0, 0, 0 ), .3f );

		float start= Time.realtimeSinceStartup;
		float e= Time.realtimeSinceStartup-start;
		while (e<.5f ){
			e =Time.realtimeSinceStartup-start;
			yield return null;
		}
		
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		SelrolinGUIInterpolation.InterpolateGUI( WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3( 0, 0, 0 ), new Vector3( 1, 0, 0 ), .3f );
		isConfirmingPickupPurchase = "no";
		DisablePurchaseDialogue();
	}
	/// <summary>
	/// Each row has three states checked in order: affordable and not bought shows the normal
	/// background with the cost; bought shows the selected background and hides the cost; otherwise
	/// the dimmed background with the cost still shown.
	/// </summary>
	public static void UpdatePurchaseButtons() {
		// Example: with 10 crystals and a lightning cost of 15 not yet bought, the first test
		// fails, the second fails, and the dimmed branch runs.
		if(CritterEscape.PlayerCrystals >= CritterEscape.LightningPurchaseCost && DidPurchaseFlash == false) {
			Lightning_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG );
			Lightning_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_LightningBolt ); 
			Lightning_Cost.SetAlpha(1);
		} else  if( DidPurchaseFlash == true) {
			Lightning_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG );
			Lightning_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_LightningBolt ); 
			Lightning_Cost.SetAlpha(0);
		} else {
			Lightning_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed );
			Lightning_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_LightningBoltDimmed ); 
			Lightning_Cost.SetAlpha(1);
		}
		
		if(CritterEscape.PlayerCrystals >= CritterEscape.GhostPurchaseCost && DidPurchaseGhost == false ) {
			Ghost_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG );
			Ghost_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_Ghost ); 
			Ghost_Cost.SetAlpha(1);
		} else if( DidPurchaseGhost == true ) {
			Ghost_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG );
			Ghost_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_Ghost ); 
			Ghost_Cost.SetAlpha(0);
		} else {
			Ghost_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed );
			Ghost_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_Ghost ); 
			Ghost_Cost.SetAlpha(1);
		}
		
		if(CritterEscape.PlayerCrystals >= CritterEscape.BeakerPurchaseCost && DidPurchaseRampage == false ) {
			Beaker_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG );
			Beaker_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_Rampage ); 
			Beaker_Cost.SetAlpha(1);
		} else if( DidPurchaseRampage == true ) {
			Beaker_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG );
			Beaker_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_Rampage ); 
			Beaker_Cost.SetAlpha(0);
		} else {
			Beaker_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed );
			Beaker_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_RampageDimmed ); 
			Beaker_Cost.SetAlpha(1);
		}

		if(CritterEscape.PlayerCrystals >= CritterEscape.MightyMuckPurchaseCost && DidPurchaseWelkHat == false ) {
			WelkHat_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG );
			WelkHat_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_WelkHat ); 
			WelkHat_Cost.SetAlpha(1);
		} else  if ( DidPurchaseWelkHat == true ) {
			WelkHat_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG );
			WelkHat_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_WelkHat ); 
			WelkHat_Cost.SetAlpha(0);
		} else {
			WelkHat_Button.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed );
			WelkHat_Image.TexturePosition = new Rect( GUIAtlas.HUDAtlas_GRAPHIC_WelkHatDimmed ); 
			WelkHat_Cost.SetAlpha(1);
		}
		
	}
	
	public void DisablePurchaseDialogue() {
	}
}
