/*
 * Builds and runs the results screen shown after a bonus level: a framed panel with a rating
 * phrase, a "B - n" level label, a crystal tally that counts up, an illustration and three
 * buttons. The static Setup creates every sprite on one new sprite layer, picks the rating tier
 * and intro prefab, and lays them out through Redraw, so it must run before this component's
 * coroutine first animates them. Each end of frame the instance plays a timed intro sequence from
 * one-shot flags and, after three seconds, accepts one press-and-release on a button. The chosen
 * button plays an outro, shows a dimmed loading overlay and raises a flag that makes the coroutine
 * load the chapter or level select, the next level or the same level. Close reports how long the
 * screen was open.
 */
using UnityEngine;
using System.Collections;

public class PostBonusMenu : MonoBehaviour
{	
	public static Sprite BGBottom;
	public static Sprite BGTopStretch;
	public static Sprite BGBottomStretch;
	public static Sprite ReloadLevel;
	public static Sprite Continue;
	public static Sprite MainMenu;
	public static Sprite Phrase;
	public static Sprite CrystalImage;
	public static Sprite Loading;
	public static Sprite LoadingBG;
	public static Sprite BGTop = null;
	public static Sprite PanelCoverBL;
	public static Sprite PanelCoverBC;
	public static Sprite PanelCoverBR;
	public static Sprite PanelCoverBD;
	public static Sprite PanelCoverLD;
	public static Sprite Illustration;
	public static GUIPanel MainPanel;
	public static GameObject Intro;
	public static PostLevel_BaseScript IntroScript;
	public static TextLabel LevelText;
	public static TextLabel CrystalText;	
	/// <summary>
	/// Layer id from SpriteCollection.AddLayer in Setup; SetupLoadingScreen pushes the overlay
	/// sprites onto this same layer.
	/// </summary>
	public static int mLoadingLayer;
	/// <summary>
	/// Set at the end of Setup; Close subtracts it from Time.time to report the seconds spent on
	/// this screen.
	/// </summary>
	public static float TimeTallyStarted;
	
	//Booleans to run intro animations only once
	protected bool bgShown = false; //BGTopStretch and BGBottomStretch come in
	protected bool panelShown = false;
	protected bool crystalTallyShown = false;
	protected bool phraseShown = false;
	protected bool levelTextShown = false;
	protected bool reloadShown = false;
	protected bool mainMenuShown = false;
	protected bool continueShown = false;
	protected bool clicksUnlocked = false; //Allows clicks to be accepted

	// Touch Input
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	
	/// <summary>
	/// Button state from the previous and current frame, compared in DoClick to find press and
	/// release edges; both are updated only while DoUpdate's gate is open.
	/// </summary>
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;
	
	/// <summary>
	/// Set by a click coroutine on its first step; once true, DoUpdate stops reading input for the
	/// rest of this screen.
	/// </summary>
	protected bool ClickReceived;
	
	/// <summary>
	/// Opened together with clicksUnlocked at three seconds; clicksUnlocked keeps that step
	/// one-shot, while this flag gates DoUpdate.
	/// </summary>
	protected bool isReadyToReceiveClicks;
	
	/// <summary>
	/// Set only at the end of a click coroutine; CoroutineUpdate checks them in the order main,
	/// next level, same level.
	/// </summary>
	protected bool isLoadingMain = false;
	protected bool isLoadingNextLevel = false;
	protected bool isLoadingSameLevel = false;

	// Advertisements.
	protected bool NeedsInterstitialAd = false;

	public static PostBonusMenu PostBonusMenuInstance;
	/// <summary>
	/// Value shown in the tally, raised one step at a time from 0 until it reaches
	/// BonusTacosCollected.
	/// </summary>
	protected int CrystalCount;
	/// <summary>
	/// Zero means the intro has not started; HandleIntroAnimations replaces it with the real time
	/// of its first call.
	/// </summary>
	protected float startTime;
	
	private static Material mLoadingTextAtlas;
	private static Material mLoadingGraphicsAtlas;

	/// <summary>
	/// Creates every sprite, panel and label of the screen on a fresh layer, with most elements
	/// hidden at alpha or scale 0 so that HandleIntroAnimations can bring them in. It then starts
	/// the tier-specific intro object, records the start time, lays everything out for the current
	/// screen size and returns the layer id.
	/// </summary>
	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();
		mLoadingLayer = layer;
		// The text atlas path includes the current language, so the headings and numbers match the
		// active language; the graphics atlas is shared.
		mLoadingTextAtlas = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mLoadingTextAtlas_"+CritterEscape.CurrentLanguage) as Material;
		mLoadingGraphicsAtlas = Resources.Load("GUI/Materials/Generic/mLoadingGraphicsAtlas") as Material;

		BGBottomStretch = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(layer, BGBottomStretch);
		BGBottomStretch.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameCenter);
		
		BGTopStretch = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(layer, BGTopStretch);
		BGTopStretch.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameCenter);	
		
		BGBottom = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(layer, BGBottom);
		BGBottom.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom);
				
		BGTop = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(layer, BGTop);
		BGTop.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop);
		
		int adjIndex = CritterEscape.GetAdjustedIndex();
		MainPanel = new GUIPanel(layer,mLoadingGraphicsAtlas,GUIAtlas.LoadingGraphicsAtlas_9SLICE_Standard);
		// Panel size is scaled by the same aspect factors Redraw uses for the offsets, and it
		// starts transparent until the fade at 0.3 seconds.
		MainPanel.SetSize(new Vector2(330*GUIAtlas.AspectMod.x, 360*GUIAtlas.AspectMod.y));
		MainPanel.SetAlpha(0);
		
		PanelCoverBL = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer,PanelCoverBL);
		PanelCoverBL.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BL"];
		// The dark covers start invisible; HandleIntroAnimations fades them only to 0.3 alpha, so
		// the panel shows through.
		PanelCoverBL.Alpha = 0;
			
		PanelCoverBC = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer,PanelCoverBC);
		PanelCoverBC.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BC"];
		PanelCoverBC.Alpha = 0;
	
		PanelCoverBR = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer,PanelCoverBR);
		PanelCoverBR.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BR"];
		PanelCoverBR.Alpha = 0;

		PanelCoverBD = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer,PanelCoverBD);
		PanelCoverBD.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
		PanelCoverBD.Alpha = 0;
		
		PanelCoverLD = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer,PanelCoverLD);
		PanelCoverLD.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
		PanelCoverLD.Alpha = 0;
						
		Phrase = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(layer, Phrase);
		Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingGood);
		// Scale 0 keeps the heading hidden until it zooms in at 1.8 seconds, after the tier branch
		// below may have swapped its texture.
		Phrase.Scale = 0;

		// Tier choice, for example with a total of 50: 50 collected gives Excellent, 41 to 49 give
		// Great because they exceed 40, and 40 or fewer give Good.
		if(CritterEscape.BonusTacosCollected == CritterEscape.BonusTacosTotal) { //Excellent
			Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingExcellent);
			Intro = (GameObject)Instantiate(Resources.Load("Intros/PostLevel_Excellent")); 
		}
		else if(CritterEscape.BonusTacosCollected > CritterEscape.BonusTacosTotal-10) { //Great
			Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingGreat);
			Intro = (GameObject)Instantiate(Resources.Load("Intros/PostLevel_Great")); 
		}
		else { //Pretty good 
			Intro = (GameObject)Instantiate(Resources.Load("Intros/PostLevel_Good")); 
		}
		
		// The intro object's script is kept so that swipes and the button coroutines can drive its
		// spin and outro animations.
		IntroScript = Intro.GetComponent<PostLevel_BaseScript>();
		IntroScript.PlayIntro();
			
		LevelText = new TextLabel(layer, mLoadingTextAtlas, GUIAtlas.LoadingTextAtlas_NUMBERS_YellowLevelNumber);
		// The label is one more than the adjusted index, so an index of 2 shows "B - 3".
		LevelText.SetText("B - "+(adjIndex+1));		
		LevelText.SetAlpha(0);
			
		CrystalImage = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, CrystalImage);
		CrystalImage.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_TallyCrystal);
		CrystalImage.Scale = 0;
				
		// Left without text here; UpdateCrystalText fills and recentres it once the tally starts.
		CrystalText = new TextLabel(layer, mLoadingTextAtlas, GUIAtlas.LoadingTextAtlas_NUMBERS_WhiteStroked);

		Illustration = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, Illustration);
		Illustration.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BonusTallyIllustration);
		Illustration.Scale = 0.9f;
		Illustration.Alpha = 0;
		
		ReloadLevel = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, ReloadLevel);
		ReloadLevel.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_StartOverButton);
		// All three buttons start at scale 0, but their ScreenPosition rectangles are still set by
		// Redraw, which is why input stays locked until every button has scaled in.
		ReloadLevel.Scale = 0;

		Continue = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, Continue);
		Continue.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_ContinueButton);
		Continue.Scale = 0;

		MainMenu = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, MainMenu);
		MainMenu.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_MenuButton);
		MainMenu.Scale = 0;

		TimeTallyStarted = Time.time;

		// Initial layout; it needs all of the sprites above to exist, since Redraw dereferences
		// each one.
		Redraw(Screen.width, Screen.height);
		
		return layer;
	}
	
	/// <summary>
	/// Places every element of the screen from the screen size and GUIAtlas.AspectMod. It reads the
	/// static sprites created by Setup, so calling it before Setup fails on null fields. Most
	/// elements are placed relative to the screen centre (w, h) shifted right, so the panel group
	/// sits on the right half.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float width = screenWidth;
		float height = screenHeight;
		float w = width * 0.5f;
		float h = height * 0.5f;
		
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		
		// Centre offset of the panel group: 165 units right and 10 up, scaled by the aspect
		// factors.
		float BigOffsetX = 165f*GUIAtlas.AspectMod.x;
		float BigOffsetY = 10f*GUIAtlas.AspectMod.y;
		
		// Both stretch bars start just off-screen, and their offsets match the distances
		// HandleIntroAnimations passes. The top bar starts at -(40+FrameTop.height)*yMod and the
		// animation vector is +(FrameTop.height+40)*yMod.
		BGTopStretch.ScreenPosition = new Rect(0, (40+GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height)*-GUIAtlas.AspectMod.y, width, 40*GUIAtlas.AspectMod.y);
		BGBottomStretch.ScreenPosition = new Rect(0, height+GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height*GUIAtlas.AspectMod.y, width, 30*GUIAtlas.AspectMod.y);		
		
		// The top frame starts at -FrameTop.height*yMod and receives the same
		// +(FrameTop.height+40)*yMod vector as the stretch bar, ending 40*yMod lower than it.
		BGTop.ScreenPosition = new Rect(0, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height*-GUIAtlas.AspectMod.y, width, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height*GUIAtlas.AspectMod.y);		
		BGBottom.ScreenPosition = new Rect(0, height, width, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height*GUIAtlas.AspectMod.y);

		MainPanel.SetPosition(new Vector2(w+BigOffsetX,h-BigOffsetY));
		
		// The three bottom covers tile one strip. BL spans from c-(106+BLw) to c-106, BC from
		// c-106 with width 212 to c+106, and BR starts at c+106, where c is the panel centre x.
		PanelCoverBR.ScreenPosition = new Rect(w+BigOffsetX+106*xMod, h-BigOffsetY+116*yMod, PanelCoverBR.TexturePosition.width*xMod, PanelCoverBR.TexturePosition.height*yMod);
		PanelCoverBL.ScreenPosition = new Rect(w+BigOffsetX-(106+PanelCoverBL.TexturePosition.width)*xMod, h-BigOffsetY+116*yMod, PanelCoverBL.TexturePosition.width*xMod, PanelCoverBL.TexturePosition.height*yMod);
		PanelCoverBC.ScreenPosition = new Rect(w+BigOffsetX-106*xMod, h-BigOffsetY+116*yMod, 212*xMod, PanelCoverBL.TexturePosition.height*(yMod));
		PanelCoverBD.ScreenPosition = new Rect(w+BigOffsetX-(102+PanelCoverBL.TexturePosition.width)*xMod, h-BigOffsetY-38*yMod, (208+PanelCoverBL.TexturePosition.width*2)*xMod, 154*yMod);
		PanelCoverLD.ScreenPosition = new Rect(w+BigOffsetX-(102+PanelCoverBL.TexturePosition.width)*xMod, h-BigOffsetY-50*yMod, (208+PanelCoverBL.TexturePosition.width*2)*xMod, 5*yMod);

		// The level label is centred at w+165*xMod, but its y is measured from the screen top, not
		// from h, so it sits near the top edge.
		LevelText.SetPosition(new Rect(w-(LevelText.TotalWidth*.5f-165)*GUIAtlas.AspectMod.x, (LevelText.TotalHeight*-.5f+50)*GUIAtlas.AspectMod.y, 0f, 0f));
		// The same formula is repeated in UpdateCrystalText, so the tally stays centred at
		// w+210*xMod as its text width changes; keep both in sync.
		CrystalText.SetPosition(new Rect(w-(CrystalText.TotalWidth*.5f-210)*GUIAtlas.AspectMod.x, h - 130*GUIAtlas.AspectMod.y, 0, 0));
		CrystalImage.ScreenPosition = new Rect(w+35*xMod, h-140*yMod, CrystalImage.TexturePosition.width*xMod, CrystalImage.TexturePosition.height*yMod);
		Illustration.ScreenPosition = new Rect(w+BigOffsetX-140*xMod, h-BigOffsetY-45*yMod, Illustration.TexturePosition.width*xMod, Illustration.TexturePosition.height*yMod);
		
		// Each button is centred by subtracting half its texture size. The centres lie at 30, 170
		// and 310 units right of w, all 170 units below h.
		MainMenu.ScreenPosition = new Rect(w+(MainMenu.TexturePosition.width*-0.5f+30)*GUIAtlas.AspectMod.x, h+(MainMenu.TexturePosition.height*-0.5f+170)*GUIAtlas.AspectMod.y, MainMenu.TexturePosition.width*GUIAtlas.AspectMod.x, MainMenu.TexturePosition.height*GUIAtlas.AspectMod.y);
		ReloadLevel.ScreenPosition = new Rect(w+(ReloadLevel.TexturePosition.width*-0.5f+170)*GUIAtlas.AspectMod.x, h+(ReloadLevel.TexturePosition.height*-0.5f+170)*GUIAtlas.AspectMod.y, ReloadLevel.TexturePosition.width*GUIAtlas.AspectMod.x, ReloadLevel.TexturePosition.height*GUIAtlas.AspectMod.y);
		Continue.ScreenPosition = new Rect(w+(Continue.TexturePosition.width*-0.5f+310)*GUIAtlas.AspectMod.x, h+(Continue.TexturePosition.height*-0.5f+170)*GUIAtlas.AspectMod.y, Continue.TexturePosition.width*GUIAtlas.AspectMod.x, Continue.TexturePosition.height*GUIAtlas.AspectMod.y);
		Phrase.ScreenPosition = new Rect(w-(Phrase.TexturePosition.width*.5f-165)*GUIAtlas.AspectMod.x, h+(Phrase.TexturePosition.height*-.5f-195)*GUIAtlas.AspectMod.y, Phrase.TexturePosition.width*xMod, Phrase.TexturePosition.height*yMod);
	}
	
	/// <summary>
	/// Reports the seconds since Setup as a timed analytics event.
	/// </summary>
	public static void Close()
	{		
		CritterEscape.TrackEvent("Time Logged In Tally Screen", Time.time-TimeTallyStarted, true);
	}
		
	/// <summary>
	/// The coroutine starts here, so its first end-of-frame step can run before any click is
	/// possible; the counters and gates are reset first.
	/// </summary>
	void Awake()
	{
		startTime = 0;
		
		isReadyToReceiveClicks = false;
		ClickReceived = false;
		CrystalCount = 0;

		StartCoroutine(CoroutineUpdate());
	}
	
	void Start()
	{
		PostBonusMenuInstance = this;
	}
	
	/// <summary>
	/// Per-frame driver. Once a click coroutine has raised a loading flag, it issues that load call
	/// instead of processing input and animations.
	/// </summary>
	System.Collections.IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			// Waiting for the end of the frame lets each step run after that frame's rendering has
			// been queued.
			yield return new WaitForEndOfFrame();
			
			if(isLoadingMain)
			{
				// Chapter 0 returns to chapter select, and every other chapter returns to level
				// select.
				if(CritterEscape.CurrentChapter == 0)			CritterEscape.ReturnToChapterSelect();
				else											CritterEscape.ReturnToLevelSelect();
			}
			else if(isLoadingNextLevel)
			{
				CritterEscape.NextLevel();
			}
			else if(isLoadingSameLevel)
			{
				CritterEscape.LoadLevel(CritterEscape.CurrentLevel);
			}
			else
			{			
				DoUpdate();
				
				HandleIntroAnimations();		
			}
		}
	}
	
	/// <summary>
	/// Samples the left mouse button only while clicks are unlocked and none has been accepted. The
	/// previous state is stored after DoClick, so DoClick can compare the two.
	/// </summary>
	void DoUpdate()
	{
		if(isReadyToReceiveClicks && !ClickReceived)
		{
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
			
	public void DoClick()
	{
		float mx = Input.mousePosition.x;
		// Input.mousePosition has its origin at the bottom left, and the flip matches the top-down
		// y used for ScreenPosition rectangles.
		float my = Screen.height - Input.mousePosition.y;
		
		// A press edge records where the press began; the action is decided only on release.
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(mx,my);				
		}
		
		if(mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(mx,my);
			
			// A button counts only when both the press and the release fall inside its rectangle,
			// so dragging off a button cancels it. Only the first matching button starts its
			// coroutine.
			if(ReloadLevel.ScreenPosition.Contains(mouseDown) && ReloadLevel.ScreenPosition.Contains(mouseUp)){
				// A coroutine runs up to its first yield before StartCoroutine returns, so
				// ClickReceived is already true when DoClick returns.
				StartCoroutine("ReloadLevelClicked");
			} else if(MainMenu.ScreenPosition.Contains(mouseDown) && MainMenu.ScreenPosition.Contains(mouseUp)){
				StartCoroutine("MainMenuClicked");				
			} else if(Continue.ScreenPosition.Contains(mouseDown) && Continue.ScreenPosition.Contains(mouseUp)){
				StartCoroutine("ContinueClicked");				
			}
			
			// A horizontal drag of more than 100*xMod pixels spins the intro, for example 100
			// pixels when xMod is 1. This check runs even when the same release also hit a button.
			if((mouseUp.x-mouseDown.x) > 100*GUIAtlas.AspectMod.x) {
				IntroScript.SpinRight();
			} else if((mouseDown.x-mouseUp.x) > 100*GUIAtlas.AspectMod.x) {
				IntroScript.SpinLeft();
			}
		}
	}
	
	void ActivateUpdateCrystalText()
	{
		StartCoroutine("UpdateCrystalText");
	}
	
	/// <summary>
	/// One tally step: shows CrystalCount over the total, recentres the label, waits 0.02 seconds
	/// and, if the count is still below the collected amount, increments it and starts the next
	/// step. With 45 collected, the text runs from 0/T to 45/T in 46 steps. With 0 collected, it
	/// shows 0/T once.
	/// </summary>
	System.Collections.IEnumerator UpdateCrystalText()
	{
		float width = Screen.width;
		float height = Screen.height;
		float w = width * 0.5f;
		float h = height * 0.5f;
		
		CrystalText.SetText(CrystalCount+"/"+CritterEscape.BonusTacosTotal);
		CrystalText.SetPosition(new Rect(w-(CrystalText.TotalWidth*.5f-210)*GUIAtlas.AspectMod.x, h - 130*GUIAtlas.AspectMod.y, 0, 0));
		
		yield return new WaitForSeconds(0.02f);
		if(CrystalCount<CritterEscape.BonusTacosCollected)			
		{		
			CrystalCount+=1;
			
			ActivateUpdateCrystalText();
		
		}
	}
		
	/// <summary>
	/// Reload outro: locks input, plays the intro object's reload animation with a thump on the
	/// button and a sound, waits 2 seconds, shows the loading overlay, waits 1 second, then raises
	/// the flag that makes CoroutineUpdate reload the current level.
	/// </summary>
	System.Collections.IEnumerator ReloadLevelClicked()
	{
		ClickReceived = true;
		IntroScript.PlayReload();
		
		// The scale thump uses identical start and end scales of 1 over 2 seconds, matching the
		// wait that follows.
		SelrolinGUIInterpolation.InterpolateGUI(ReloadLevel,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1,0,0), new Vector3(1,0,0), 2);
		
		CritterEscape.PlaySound(CritterEscape.InterLevelControl.sRetry, Vector3.zero);
		
		yield return new WaitForSeconds(2);

		SetupLoadingScreen();
		yield return new WaitForSeconds(1);
		
		isLoadingSameLevel = true;
		// Only the replay path logs an analytics event here.
		CritterEscape.TrackEvent("Levels Replayed", true);
	}
	
	/// <summary>
	/// Same sequence as ReloadLevelClicked, ending with the flag for loading the next level.
	/// </summary>
	System.Collections.IEnumerator ContinueClicked()
	{
		ClickReceived = true;
		IntroScript.PlayNext();
		
		SelrolinGUIInterpolation.InterpolateGUI(Continue,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1,0,0), new Vector3(1,0,0), 2);
		
		CritterEscape.PlaySound(CritterEscape.InterLevelControl.sNext, Vector3.zero);
		
		yield return new WaitForSeconds(2);
				
		SetupLoadingScreen();
		yield return new WaitForSeconds(1);

		isLoadingNextLevel = true;
	}

	/// <summary>
	/// Same sequence as ReloadLevelClicked, ending with the flag for returning to chapter or level
	/// select.
	/// </summary>
	System.Collections.IEnumerator MainMenuClicked()
	{		
		ClickReceived = true;
		IntroScript.PlayMain();
		
		SelrolinGUIInterpolation.InterpolateGUI(MainMenu,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1,0,0), new Vector3(1,0,0), 2);
		
		CritterEscape.PlaySound(CritterEscape.InterLevelControl.sMain, Vector3.zero);
		
		yield return new WaitForSeconds(2);
				
		SetupLoadingScreen();
		yield return new WaitForSeconds(1);
		
		isLoadingMain = true;
	}
	
	/// <summary>
	/// Adds a full-screen black sprite and a centred loading caption to the screen's layer. New
	/// sprites are created on every call, and each one is positioned while still transparent before
	/// its final alpha is applied.
	/// </summary>
	public void SetupLoadingScreen()
	{
		float width = Screen.width;
		float height = Screen.height;
		float w = width * 0.5f;
		float h = height * 0.5f;
		
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		
		LoadingBG = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
		LoadingBG.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlackSpace);
		LoadingBG.Alpha = 0f;
		
		Loading = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(mLoadingLayer, Loading);
		Loading.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_WhiteStrokedLoading);
		Loading.Alpha = 0f;

		LoadingBG.ScreenPosition = new Rect(0,0,width, height);
		// The caption is centred by subtracting half of its aspect-scaled texture size from the
		// screen centre.
		Loading.ScreenPosition = new Rect(w-Loading.TexturePosition.width*xMod*.5f, h-Loading.TexturePosition.height*yMod*.5f, Loading.TexturePosition.width*xMod, Loading.TexturePosition.height*yMod);
		
		// The background stays at 0.85 alpha, so the screen remains faintly visible behind the
		// caption.
		LoadingBG.Alpha = 0.85f;
		Loading.Alpha = 1;
	}
	
	/// <summary>
	/// Runs the intro timeline from real time since its first call, using Time.realtimeSinceStartup
	/// so that Time.timeScale does not affect it. Each step fires once through its flag, and
	/// because the tests use "greater than", several steps can fire in the same frame after a long
	/// pause.
	/// </summary>
	public void HandleIntroAnimations()
	{
		// The start time is taken on the first call rather than in Awake, so the timeline begins
		// when updates actually start.
		if(startTime==0)
			startTime = Time.realtimeSinceStartup;
		float time = Time.realtimeSinceStartup-startTime;
		
		// At 0.1 seconds the frame pieces slide from off-screen by the offsets built into Redraw's
		// starting positions.
		if(time>0.1f && !bgShown)				//BGTopStretch and BGBottomStretch come in
		{	
			bgShown = true;

			SelrolinGUIInterpolation.InterpolateGUI( BGTopStretch, 
										 SelrolinGUIInterpolation.ModTypes.POSITION, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
										 new Vector3(0, 0, 0),
										 new Vector3(0, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height+40)*GUIAtlas.AspectMod.y, 0), 0.2f);
										 
			SelrolinGUIInterpolation.InterpolateGUI( BGBottomStretch, 
										 SelrolinGUIInterpolation.ModTypes.POSITION, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
										 new Vector3(0, 0, 0),
										 new Vector3(0, -(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height+30)*GUIAtlas.AspectMod.y, 0), 0.2f);	

			SelrolinGUIInterpolation.InterpolateGUI( BGTop, 
										 SelrolinGUIInterpolation.ModTypes.POSITION, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
										 new Vector3(0, 0, 0),
										 new Vector3(0, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height+40)*GUIAtlas.AspectMod.y, 0), 0.2f);

			SelrolinGUIInterpolation.InterpolateGUI( BGBottom, 
										 SelrolinGUIInterpolation.ModTypes.POSITION, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 
										 new Vector3(0, 0, 0),
										 new Vector3(0, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height+30)*-GUIAtlas.AspectMod.y, 0), 0.2f);
		}
				
		// At 0.3 seconds the panel and illustration fade fully in, while the covers stop at 0.3
		// alpha.
		if(time>0.3f && !panelShown)				//Illustration, PanelMain and panel covers fade in
		{	
			panelShown = true;																		
			MainPanel.AnimateAlpha(1, 0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
			
			SelrolinGUIInterpolation.InterpolateGUI( PanelCoverBL, 
										 SelrolinGUIInterpolation.ModTypes.ALPHA, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEIN, 
										 new Vector3(0, 0, 0),
										 new Vector3(0.3f, 0, 0), 0.3f);
										 
			SelrolinGUIInterpolation.InterpolateGUI( PanelCoverBC, 
										 SelrolinGUIInterpolation.ModTypes.ALPHA, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEIN, 
										 new Vector3(0, 0, 0),
										 new Vector3(0.3f, 0, 0), 0.3f);
						
			SelrolinGUIInterpolation.InterpolateGUI( PanelCoverBR, 
										 SelrolinGUIInterpolation.ModTypes.ALPHA, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEIN, 
										 new Vector3(0, 0, 0),
										 new Vector3(0.3f, 0, 0), 0.3f);
											
			SelrolinGUIInterpolation.InterpolateGUI( PanelCoverBD, 
										 SelrolinGUIInterpolation.ModTypes.ALPHA, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEIN, 
										 new Vector3(0, 0, 0),
										 new Vector3(0.3f, 0, 0), 0.3f);
														
			SelrolinGUIInterpolation.InterpolateGUI( PanelCoverLD, 
										 SelrolinGUIInterpolation.ModTypes.ALPHA, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEIN, 
										 new Vector3(0, 0, 0),
										 new Vector3(0.3f, 0, 0), 0.3f);
		
			SelrolinGUIInterpolation.InterpolateGUI( Illustration, 
										 SelrolinGUIInterpolation.ModTypes.ALPHA, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEIN, 
										 new Vector3(0, 0, 0),
										 new Vector3(1, 0, 0), 0.3f);
		}
						
		if(time>0.5f && !levelTextShown)				//Show the level number
		{	
			levelTextShown = true;
			
			LevelText.AnimateAlpha(1f,0.3f,SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
		}
					
		// At 0.6 seconds the crystal badge pops in and the self-restarting tally count begins.
		if(time>0.6f && !crystalTallyShown)				//Crystal badge comes in and the tally counts up
		{	
			crystalTallyShown = true;
			
			SelrolinGUIInterpolation.InterpolateGUI( CrystalImage, 
										 SelrolinGUIInterpolation.ModTypes.SCALE, 
										 SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, 
										 new Vector3(0, 0, 0),
										 new Vector3(1, 0, 0), 1.5f);	
		
			ActivateUpdateCrystalText();
		}

		// The three buttons pop in 0.1 seconds apart, at 1.0, 1.1 and 1.2 seconds, each using a
		// 1.5 second elastic scale.
		if(time>1.0f && !reloadShown)				//Restart Button comes in
		{	
			reloadShown = true;
		
			SelrolinGUIInterpolation.InterpolateGUI( ReloadLevel, 
										 SelrolinGUIInterpolation.ModTypes.SCALE, 
										 SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, 
										 new Vector3(0, 0, 0),
										 new Vector3(1, 0, 0), 1.5f);
		}
		
		if(time>1.1f && !mainMenuShown)				//Main Menu Button comes in
		{	
			mainMenuShown = true;
		
			SelrolinGUIInterpolation.InterpolateGUI( MainMenu, 
										 SelrolinGUIInterpolation.ModTypes.SCALE, 
										 SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, 
										 new Vector3(0, 0, 0),
										 new Vector3(1, 0, 0), 1.5f);
		}
				
		if(time>1.2f && !continueShown)				//Continue Button comes in
		{	
			continueShown = true;
		
			SelrolinGUIInterpolation.InterpolateGUI( Continue, 
										 SelrolinGUIInterpolation.ModTypes.SCALE, 
										 SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, 
										 new Vector3(0, 0, 0),
										 new Vector3(1, 0, 0), 1.5f);
		}
		
		if(time>1.8f && !phraseShown)				//Intro Phrase comes in
		{	
			phraseShown = true;
			
			// The heading zooms down from 10 times its size to normal in 0.2 seconds.
			SelrolinGUIInterpolation.InterpolateGUI( Phrase, 
										 SelrolinGUIInterpolation.ModTypes.SCALE, 
										 SelrolinGUIInterpolation.InterpolationTypes.EASEIN, 
										 new Vector3(10, 0, 0), 
										 new Vector3(1, 0, 0), 0.2f);
		}
		
		// Input opens at 3 seconds, after the button pops started at 1.0 to 1.2 seconds have run
		// their 1.5 seconds.
		if(time>3 && !clicksUnlocked)
		{	

			clicksUnlocked = true;
			isReadyToReceiveClicks = true;
		}
	}
}
