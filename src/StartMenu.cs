/*
 * Builds and runs the title screen: a static Setup loads the intro prefab and a language-specific
 * atlas material, creates every title sprite on one new sprite layer and returns that layer to the
 * caller, and Redraw then sizes and places the sprites from their atlas rectangles. Once the
 * component wakes, a per-frame coroutine reads the left mouse button and counts a tap only when it
 * is pressed and released inside the same sprite rectangle. Each tap either opens another menu,
 * opens a web page, toggles the gear button's fly-out animation or only plays a thump. Close
 * destroys the intro object and the snow particle system.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartMenu : MonoBehaviour
{
	public static int Setup()
	{
		// The intro prefab is kept in Intro so that Close can destroy it later.
		Intro = (GameObject)Instantiate(Resources.Load("Intros/MainIntro"));
		
		// The material path contains the current language twice, once as a folder name and once as
		// a file-name suffix, so each language needs its own atlas material.
		Material pMaterial = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage) as Material;
		// All sprites created below go on this layer, and the layer is the value Setup returns.
		int pLayer = SpriteCollection.AddLayer();
		
		IsShowingAdExclamation = false;
		MobageOptionsOpened = false;
		
		// TITLE PAGE BUTTONS
		ButtonPlay = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, ButtonPlay);
		ButtonPlay.TexturePosition = GUIAtlas.TitleAtlas_TEXT_PlayButton;
		
		ButtonCrystal = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, ButtonCrystal);
		ButtonCrystal.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_CrystalButton;
		
		ButtonInfo = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, ButtonInfo);
		ButtonInfo.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_InfoButton;
			
		ButtonMedia = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, ButtonMedia);
		ButtonMedia.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_MediaButton;
		
		ButtonOptions = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, ButtonOptions);
		ButtonOptions.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_SettingsButton;
		
		ButtonStore = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, ButtonStore);
		// For the MOBAGE production API the store sprite gets an empty texture rectangle. Redraw
		// then gives it zero width and height, and Unity's Rect.Contains never matches a zero-size
		// rectangle, so taps on it never register.
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.MOBAGE)
		{
			ButtonStore.TexturePosition = new Rect();
		}
		else
		{
			ButtonStore.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_RightCornerSplat;
		}

		AdExclamation = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, AdExclamation);
		AdExclamation.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_AdExclamation;
		
		ButtonGear = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, ButtonGear);
		ButtonGear.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_GearButton;
		
		StoreButton = new Sprite(pMaterial);
		// This is the only sprite added with PushFront instead of PushBack, which puts it at the
		// other end of the layer's list from the rest.
		SpriteCollection.PushFront(pLayer, StoreButton);
		// The atlas rectangle is written out here rather than read from GUIAtlas. Its 326 by 129
		// size sets the on-screen size that Redraw computes.
		StoreButton.TexturePosition = new Rect(417, 128, 326, 129);
		
		GearExclamation = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, GearExclamation);
		GearExclamation.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_AdExclamation;
		
		NoMoreAds = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, NoMoreAds);
		NoMoreAds.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_NoMoreAds;

		ButtonGearX = 0;
		ButtonGearXLimit = 120;
		// This stores the reciprocal of the 120 limit, about 0.00833, so the value can be
		// multiplied instead of divided.
		ButtonGearXLimitInv = 1.0f / ButtonGearXLimit;
		ButtonGearAnimate = false;
		// The fly-out state starts as false. The first gear tap therefore runs the grow-back
		// branch of AnimateButtonGear and then sets it to true.
		ButtonGearAnimateOut = false;
		
		IntroBG = new Sprite(pMaterial);
		SpriteCollection.PushBack(pLayer, IntroBG);
		IntroBG.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_WhiteSpace;
		
		// When the intro background is enabled, it starts fully opaque and DoUpdate fades it out.
		// Otherwise it starts invisible.
		if(UseIntroBG)
		{
			IntroBG.Alpha = 1.0f;
		}
		else
		{
			IntroBG.Alpha = 0.0f;
		}
		
		TimeStarted = Time.time;
		
		// Redraw must run after every TexturePosition above is set, because it sizes each sprite
		// from its atlas rectangle.
		Redraw(Screen.width, Screen.height);
		
		return pLayer;
	}
	
	/// <summary>
	/// Each size is the atlas rectangle scaled by GUIAtlas.AspectMod, and each position is in
	/// top-left-origin screen pixels. This is the same space DoClick uses for its tests.
	/// AdExclamation, GearExclamation and NoMoreAds are not placed here.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float screenWidthAsFloat = (float)screenWidth;
		float screenHeightAsFloat = (float)screenHeight;
		float screenWidthHalf = (float)screenWidth * 0.5f;
		float screenHeightHalf = (float)screenHeight * 0.5f;
		
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		
		IntroBG.ScreenPosition = new Rect(0, 0, screenWidthAsFloat, screenHeightAsFloat);
		// The play button is centred, then moved 100 unscaled pixels down. With a 1024 by 768
		// screen, a mod of 1 and a 300 by 100 texture, this gives x = 512 - 150 = 362 and y = 384
		// - 50 + 100 = 434.
		ButtonPlay.ScreenPosition = new Rect(screenWidthHalf - ButtonPlay.TexturePosition.width * xMod * 0.5f, screenHeightHalf - ButtonPlay.TexturePosition.height * 0.5f * yMod + 100, ButtonPlay.TexturePosition.width * xMod, ButtonPlay.TexturePosition.height * yMod);
		// The 0.1 offsets here and below keep the corner buttons a fraction of a pixel inside the
		// screen edge.
		ButtonInfo.ScreenPosition = new Rect(screenWidthAsFloat - ButtonInfo.TexturePosition.width * xMod, 0.1f, ButtonInfo.TexturePosition.width * xMod, ButtonInfo.TexturePosition.height * yMod);
		ButtonMedia.ScreenPosition = new Rect(0.1f, screenHeightAsFloat - ButtonMedia.TexturePosition.height * yMod, ButtonMedia.TexturePosition.width * xMod, ButtonMedia.TexturePosition.height * yMod);
		ButtonOptions.ScreenPosition = new Rect(screenWidthAsFloat - ButtonOptions.TexturePosition.width * 1.0f * xMod, screenHeightAsFloat - ButtonOptions.TexturePosition.height * 1.0f * yMod, ButtonOptions.TexturePosition.width * xMod, ButtonOptions.TexturePosition.height * yMod);
		ButtonGear.ScreenPosition = new Rect(0.1f, 0.1f, ButtonGear.TexturePosition.width * xMod, ButtonGear.TexturePosition.height * yMod);
		// The crystal button sits right after the gear button, so this line depends on the gear
		// button's rectangle being set on the line before.
		ButtonCrystal.ScreenPosition = new Rect(0.1f + ButtonGear.ScreenPosition.width, 0.1f, ButtonCrystal.TexturePosition.width * xMod, ButtonCrystal.TexturePosition.height * yMod);
		ButtonStore.ScreenPosition = new Rect(screenWidthAsFloat - ButtonStore.TexturePosition.width * xMod, screenHeightHalf - ButtonStore.TexturePosition.height * 0.5f * yMod, ButtonStore.TexturePosition.width * xMod, ButtonStore.TexturePosition.height * yMod);
		// The store button is centred and placed just under the play button, so it must follow the
		// play button's line. In the example above it starts at y = 434 + 100 = 534.
		StoreButton.ScreenPosition = new Rect(screenWidthHalf - StoreButton.TexturePosition.width * xMod * 0.5f, ButtonPlay.ScreenPosition.y + ButtonPlay.ScreenPosition.height, StoreButton.TexturePosition.width * xMod, StoreButton.TexturePosition.height * yMod);
	}
	
	public static Sprite ButtonPlay;
	public static Sprite ButtonInfo;
	public static Sprite ButtonMedia;
	public static Sprite ButtonOptions;
	public static Sprite ButtonCrystal;
	public static Sprite ButtonGear;
	public static Sprite ButtonStore;
	public static Sprite AdExclamation;
	public static Sprite GearExclamation;
	public static Sprite NoMoreAds;
	public static Sprite StoreButton;

	public static Sprite StartMenuBG = null;
	public static List<Sprite> Particles;
	public static Sprite IntroBG;
	public static bool UseIntroBG;
	/// <summary>
	/// This holds the instantiated intro prefab from Setup. Close destroys it if it is not null.
	/// </summary>
	public static GameObject Intro;

	/// <summary>
	/// This is set from Time.time when Setup runs.
	/// </summary>
	public static float TimeStarted;

	public static float ButtonGearX;
	public static float ButtonGearXLimit;
	public static float ButtonGearXLimitInv;
	public static bool ButtonGearAnimate;
	public static bool ButtonGearAnimateOut;

	/// <summary>
	/// These are the press and release points in top-left-origin pixels, recorded by DoClick.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	
	/// <summary>
	/// DoUpdate keeps these two flags so that DoClick can detect the frame where the button goes
	/// down and the frame where it comes up.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	public static bool MobageOptionsOpened;
	
	public static bool IsShowingAdExclamation;
	public static bool IsShowingGearExclamation;
	
	public static StartMenu StartMenuInstance;
	
	/// <summary>
	/// While this is set, a gear tap starts AnimateButtonGear but changes nothing, because the
	/// coroutine checks the flag.
	/// </summary>
	protected bool isAnimatingGear;
	protected bool isAnimatingMobage;
	
	public static SelrolinParticle2dSystem snowParticles;
	
	/// <summary>
	/// Both objects are checked for null first, so Close can run even if Setup never ran or the
	/// snow system was never assigned.
	/// </summary>
	public static void Close()
	{
		if(Intro != null)
		{
			Destroy(Intro);
		}
		
		if(snowParticles != null)
		{
			snowParticles.Destroy();
		}
	}
	
	/// <summary>
	/// The update loop is started here and not in Update, so input handling runs from
	/// CoroutineUpdate. Unity stops it when this object is destroyed or deactivated.
	/// </summary>
	void Awake()
	{
		StartMenuInstance = this;
		
		StartCoroutine(CoroutineUpdate());
	}
	
	void Start()
	{
		StartMenuInstance = this;
		
		Debug.Log("[START MENU] FLE_uniquePayingUser: " + PreviewLabs.PlayerPrefs.GetInt("FLE_uniquePayingUser"));
	}

	/// <summary>
	/// Every second, while the flag is set, this thumps the ad exclamation's scale again, so the
	/// marker keeps pulsing. It does nothing while the flag is false.
	/// </summary>
	private IEnumerator AdExclamationLoop()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);

			if(IsShowingAdExclamation == true)
			{
				SelrolinGUIInterpolation.InterpolateGUI(AdExclamation, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, 
						   						   new Vector3(1f, 0f, 0), new Vector3(1f, 0f, 0f), 1f);
			}
		}
	}
	
	private IEnumerator GearExclamationLoop()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			
			if(IsShowingGearExclamation == true)
			{
				SelrolinGUIInterpolation.InterpolateGUI(GearExclamation, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, 
						   						   new Vector3(1f, 0f, 0), new Vector3(1f, 0f, 0f), 1f);
			}
		}
	}

	/// <summary>
	/// The marker is placed 97 scaled pixels from the left and 112 scaled pixels above the bottom,
	/// so on a 768-pixel-high screen with a mod of 1 its top is at 656. Its scale then thumps from
	/// 0 up to 1.
	/// </summary>
	public static void ShowAdExclamation()
	{
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		
		float screenHeight = (float)Screen.height;
		
		IsShowingAdExclamation = true;
		
		AdExclamation.ScreenPosition = new Rect(97 * xMod, screenHeight - 112.0f * yMod, AdExclamation.TexturePosition.width * xMod, AdExclamation.TexturePosition.height * yMod);
		SelrolinGUIInterpolation.InterpolateGUI(AdExclamation, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, 
						   				   new Vector3(0f, 0f, 0), new Vector3(1f, 0, 0f), 1f);
	}
	
	/// <summary>
	/// Waiting for the end of the frame makes DoUpdate run once per frame, after rendering and not
	/// during Update.
	/// </summary>
	private IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			DoUpdate();
		}	
	}
	
	private void DoUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape quits the application. The early return skips input handling for that frame.
			Application.Quit();
			return;
		}
		
		// A Menu key press skips this frame's click handling and the intro fade.
		if(Input.GetKeyDown(KeyCode.Menu))
		{
			return;
		}

		mouseDownThisFrame = Input.GetKey (KeyCode.Mouse0);
		DoClick ();
		// This copy must come after DoClick. If it ran before, the two flags would always match
		// and no press or release would be seen.
		mouseDownLastFrame = mouseDownThisFrame;

		if(UseIntroBG && IntroBG.Alpha > 0)
		{
			// The alpha falls by 4 per second, so a full fade from 1 to 0 takes 0.25 seconds. It
			// is clamped at 0, and the flag is then cleared so the fade stops.
			IntroBG.Alpha -= Time.deltaTime * 4;
			if(IntroBG.Alpha < 0)
			{
				IntroBG.Alpha = 0;
			}
			
			if(IntroBG.Alpha == 0)
			{
				UseIntroBG = false;
			}
		}
	}

	public void DoClick()
	{	
		float mouseX = Input.mousePosition.x;
		// The mouse y is flipped because Input.mousePosition counts from the bottom, while the
		// sprite rectangles count from the top.
		float mouseY = Screen.height - Input.mousePosition.y;
		
		if(mouseDownLastFrame == false && mouseDownThisFrame == true)
		{
			mouseDown = new Vector2(mouseX, mouseY);
		}
		
		// A tap counts only on release, and only when both the press point and the release point
		// fall inside the same rectangle. Dragging off a button cancels the tap.
		if(mouseDownLastFrame == true && mouseDownThisFrame == false)
		{
			mouseUp = new Vector2(mouseX, mouseY);
					                   
			// Buttons are tested in this order and the first match returns, so where rectangles
			// overlap, the earlier button wins.
			if(ButtonGear.ScreenPosition.Contains(mouseDown) == true)
			{
				if(ButtonGear.ScreenPosition.Contains(mouseUp) == true)
				{
					// The GEAR preference is stored as 1 and the gear exclamation is hidden right
					// away.
					PreviewLabs.PlayerPrefs.SetInt("GEAR", 1);
					IsShowingGearExclamation = false;
					GearExclamation.Alpha = 0;
					
					// The coroutine is started by its method name as a string. Renaming the method
					// would make this call fail at run time, not at compile time.
					StartCoroutine("AnimateButtonGear");
					return;
				}
			}
			
			if(ButtonInfo.ScreenPosition.Contains(mouseDown) == true)
			{
				if(ButtonInfo.ScreenPosition.Contains(mouseUp) == true)
				{					
					CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
					CritterEscape.DisplayMenu("AboutPage");
					return;
				}
			}
			
			if(ButtonOptions.ScreenPosition.Contains(mouseDown) == true)
			{
				if(ButtonOptions.ScreenPosition.Contains(mouseUp) == true)
				{
					CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
					CritterEscape.DisplayMenu("SettingsMenu");
					return;
				}
			}

			if(ButtonMedia.ScreenPosition.Contains(mouseDown) == true)
			{
				if(ButtonMedia.ScreenPosition.Contains(mouseUp) == true)
				{
					CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
					Application.OpenURL("http://www.baidu.com");
					return;
				}
			}

			if(ButtonCrystal.ScreenPosition.Contains(mouseDown) == true)
			{
				if(ButtonCrystal.ScreenPosition.Contains(mouseUp) == true)
				{
						CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
						// The crystal button only plays a short thump lasting 2 and opens nothing.
						SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
															   new Vector3(1f, 0f, 0), new Vector3(1f, 0f, 0f), 2);
						return;
				}
			}

			if(ButtonPlay.ScreenPosition.Contains(mouseDown) == true)
			{
				if(ButtonPlay.ScreenPosition.Contains(mouseUp) == true)
				{					
					StartCoroutine("PlayHit");
					return;
				}
			}
			
			if(StoreButton.ScreenPosition.Contains(mouseDown) == true)
			{
				if(StoreButton.ScreenPosition.Contains(mouseUp) == true)
				{
					StartCoroutine("StoreButtonHit");
					return;
				}
			}

			if(ButtonStore.ScreenPosition.Contains(mouseDown) == true)
			{
				if(ButtonStore.ScreenPosition.Contains(mouseUp) == true)
				{
					// This is the last check, so it needs no return.
					StartCoroutine("StoreHit");
				}
			}
		}
	}
	
	public void OnMobageCommunityDismiss()
	{
		Debug.Log("Mobage Community UI Dismissed");
	}

	private IEnumerator AnimateButtonGear()
	{
		// While the guard is set, a second tap yields once and changes nothing. This keeps two
		// toggles from overlapping.
		if(isAnimatingGear == false)
		{
			isAnimatingGear = true;
			
			float xMod = GUIAtlas.AspectMod.x;
			float yMod = GUIAtlas.AspectMod.y;
			
			// The fly-out branch shrinks the four side buttons from scale 1 to 0.3 and shifts them
			// by fixed scaled offsets. The other branch grows them from 0.3 back to 1 and uses
			// offsets that are the exact negations of these.
			if(ButtonGearAnimateOut == true)
			{
				SelrolinGUIInterpolation.InterpolateGUI(ButtonGear, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.THUMP, 
												   new Vector3(1f, 0f, 0), new Vector3(1f, 0f, 0f), 1f);						   
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
												   new Vector3(1f, 0f, 0), new Vector3(0.3f, 0f, 0f), 0.5f);
		
				SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(1f, 0f, 0), new Vector3(0.3f, 0f, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(1f, 0f, 0), new Vector3(0.3f, 0f, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(1f, 0f, 0), new Vector3(0.3f, 0f, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.POSITION, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0f, 0f, 0), new Vector3(120f * xMod, -5f * yMod, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.POSITION, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0f, 0f, 0), new Vector3(-120f * xMod, -5f * yMod, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.POSITION, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0f, 0f, 0), new Vector3(-235f * xMod, -10f * yMod, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.POSITION, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0f, 0f, 0), new Vector3(0f * xMod, -120f * yMod, 0f), 0.5f);
			}
			else
			{
				SelrolinGUIInterpolation.InterpolateGUI(ButtonGear, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.THUMP, 
												   new Vector3(1f, 0f, 0), new Vector3(1f, 0f, 0f), 1f);						   
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0.3f, 0f, 0), new Vector3(1, 0f, 0f), 0.5f);
		
				SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0.3f, 0f, 0), new Vector3(1, 0f, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0.3f, 0f, 0), new Vector3(1, 0f, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.SCALE, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0.3f, 0f, 0), new Vector3(1, 0f, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.POSITION, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0f, 0f, 0), new Vector3(-120f * xMod, 5f * yMod, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.POSITION, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0f, 0f, 0), new Vector3(120f * xMod, 5f * yMod, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.POSITION, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0f, 0f, 0), new Vector3(235f * xMod, 10f * yMod, 0f), 0.5f);
						
				SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.POSITION, 
												   SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
						   						   new Vector3(0f, 0f, 0), new Vector3(0f * xMod, 120f * yMod, 0f), 0.5f);
			}
			
			// The toggle flips here, after the animations have been started, so the next tap runs
			// the opposite branch.
			CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
			
			ButtonGearAnimate = true;
			ButtonGearAnimateOut = !ButtonGearAnimateOut;
			
			// This wait matches the 0.5 second animation length, so the guard is released only
			// after the animations would have finished.
			yield return new WaitForSeconds(0.5f);

			isAnimatingGear = false;
		}
		
		yield return null;
	}
	
	private IEnumerator StoreButtonHit()
	{
		// The store button thumps over 2 and then waits 0.4 seconds. No menu is opened after the
		// wait.
		SelrolinGUIInterpolation.InterpolateGUI(StoreButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
						   						           new Vector3(1f, 0f, 0), new Vector3(1f, 0f, 0f), 2f);
		
		yield return new WaitForSeconds(0.4f);
	}
	
	private IEnumerator PlayHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonPlay, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
														   new Vector3(1f, 0f, 0), new Vector3(1f, 0f, 0f), 2);
			
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
			
		// The 0.4 second wait lets the thump and the click sound start before the chapter select
		// menu replaces this screen.
		yield return new WaitForSeconds(0.4f);

		CritterEscape.DisplayMenu("ChapterSelect");
	}
	
	private IEnumerator StoreHit()
	{
		// Yielding once first puts the reachability check and the menu change on a later frame,
		// not inside the click handling.
		yield return null;
			
		// With no network reachable, an alert is shown and the store menu is not opened.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			CritterEscape.ShowAlert("No internet connection!", "The Store requires an internet connection, please try again later.", "Okay");
		}
		else
		{
			CritterEscape.DisplayMenu("StoreMenu");
		}
	}
}
