/*
 * Runs the tally screen shown after a level ends. The static Setup builds every sprite on one new
 * sprite layer, hidden at alpha or scale zero. It picks the star count, heading and intro prefab
 * from CritterEscape flags, then calls Redraw to place everything from the screen size and
 * GUIAtlas.AspectMod. Awake on the MonoBehaviour instance starts CoroutineUpdate, which once per
 * frame drives the HandleIntroAnimations timeline and, after three seconds, the click handling in
 * DoUpdate and DoClick. A button press starts a coroutine that locks input through the static
 * ClickReceived, shows a loading overlay and sets one loading flag. CoroutineUpdate then requests
 * the scene change once and stops.
 */
using UnityEngine;
using PreviewLabs;
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerPrefs = PreviewLabs.PlayerPrefs;


/// <summary>
/// The static sprites are shared by the static Setup and Redraw and by the instance's update
/// methods. Setup must have run before Redraw, DoClick or HandleIntroAnimations, because those
/// dereference the sprites without checking for null.
/// </summary>
public class PostLevelMenu : MonoBehaviour {

	
	/**
	 * STATIC
	 */
	
	// Sprites
	public static Sprite Star1;
	/// <summary>
	/// Setup creates Star2 and Star3 with the grey star texture and swaps one or both to blue
	/// depending on the star count; Star1 always uses the blue texture.
	/// </summary>
	public static Sprite Star2;
	public static Sprite Star3;
	public static Sprite BGTop;
	public static Sprite BGBottom;
	public static Sprite BGTopStretch;
	public static Sprite BGBottomStretch;
	public static Sprite ReloadLevel;
	public static Sprite Continue;
	public static Sprite MainMenu;
	/// <summary>
	/// These two are created only when a new chapter or a bonus level was unlocked; otherwise they
	/// stay as left by the previous screen, and Redraw guards them with the same condition.
	/// </summary>
	public static Sprite LevelUnlockedImage1;
	public static Sprite LevelUnlockedImage2;
	public static Sprite Phrase;
	public static Sprite EscapeText;
	public static Sprite CrystalText;
	public static Sprite ChallengeText;
	public static Sprite EscapeCheckbox;
	public static Sprite CrystalCheckbox;
	public static Sprite ChallengeCheckbox;
	/// <summary>
	/// The check marks start at scale zero. The escape mark always grows in, but the crystal and
	/// challenge marks grow only when FoundHiddenItem or GotAchievement is set, so otherwise they
	/// stay invisible.
	/// </summary>
	public static Sprite EscapeCheckboxVal;
	public static Sprite CrystalCheckboxVal;
	public static Sprite ChallengeCheckboxVal;	
	/// <summary>
	/// Only SetupLoadingScreen assigns Loading and LoadingBG, so they are not set up for this
	/// screen until a button coroutine reaches that step.
	/// </summary>
	public static Sprite Loading;
	public static Sprite LoadingBG;
	/// <summary>
	/// The cover sprites come from the dark nine-slice and fade only up to 0.3 alpha, so they shade
	/// the panel rather than hide it. Redraw gives them their shapes.
	/// </summary>
	public static Sprite PanelCoverBL;
	public static Sprite PanelCoverBC;
	public static Sprite PanelCoverBR;
	public static Sprite PanelCoverBD;
	public static Sprite PanelCoverLD;
	/// <summary>
	/// DoClick hit-tests FacebookShare last among the buttons. Redraw pins it to the bottom-right
	/// corner, 30 design units from the right edge and 20 from the bottom.
	/// </summary>
	public static Sprite FacebookShare;
	/// <summary>
	/// Together these show the achievement count over a fixed total of 396, centred as one group
	/// under the panel.
	/// </summary>
	public static Sprite ChallengeCountImg;
	public static TextLabel ChallengeCountText;
	
	// Panels
	public static GUIPanel MainPanel;
	
	// Intro Anim
	public static GameObject Intro;
	/// <summary>
	/// IntroScript receives PlayIntro in Setup, PlayReload, PlayNext or PlayMain from the button
	/// coroutines, and SpinLeft or SpinRight from horizontal swipes in DoClick.
	/// </summary>
	public static PostLevel_BaseScript IntroScript;
	
	// Level Text
	public static TextLabel LevelText;
	

	/// <summary>
	/// SpriteCollection.AddLayer returns this id in Setup. SetupLoadingScreen later pushes the
	/// loading sprites onto the same layer.
	/// </summary>
	public static int mLoadingLayer;
	/// <summary>
	/// The text atlas is loaded per CurrentLanguage, so every text sprite follows the active
	/// language, while the graphics atlas is shared by all languages.
	/// </summary>
	private static Material mLoadingTextAtlas;
	private static Material mLoadingGraphicsAtlas;
	
	/// <summary>
	/// Returns the id of the sprite layer it created so the caller can manage it. Everything here
	/// is static and is rebuilt from scratch on each call.
	/// </summary>
	public static int Setup() {

		// Static fields outlive the screen, so the click lock and share flag are reset for each
		// new tally. CurrentMenuState is not reset here.
		ClickReceived = false;
		HasPostedToFacebook = false;

		// Setup Sprite Collection
		int layer = SpriteCollection.AddLayer();
		mLoadingLayer = layer;
		// The language name appears twice in the path, once as the folder and once as the file
		// suffix. The "as Material" cast yields null if the asset is missing or of another type.
		mLoadingTextAtlas = Resources.Load("GUI/Materials/"+ CritterEscape.CurrentLanguage +"/mLoadingTextAtlas_"+ CritterEscape.CurrentLanguage) as Material;
		mLoadingGraphicsAtlas = Resources.Load("GUI/Materials/Generic/mLoadingGraphicsAtlas") as Material;
		
		// Backgrounds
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
		
		
		// Level Text
		int levelIndex = CritterEscape.GetAdjustedIndex();
		// Zone and chapter indices are used without bounds checks, so they must already be valid
		// when Setup runs.
		ChapterData chapter = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];
		
		/**
		 * Panel Background
		 */
		
		MainPanel = new GUIPanel(layer, mLoadingGraphicsAtlas, GUIAtlas.LoadingGraphicsAtlas_9SLICE_Standard);
		// The panel measures 330 by 360 design units, scaled per axis. It starts fully transparent
		// and fades in 0.3 s into the timeline.
		MainPanel.SetSize(new Vector2(330.0F*GUIAtlas.AspectMod.x, 360.0F*GUIAtlas.AspectMod.y));
		MainPanel.SetAlpha(0.0F);
		
		// The five cover sprites start at alpha 0. HandleIntroAnimations fades them in together
		// with the panel.
		PanelCoverBL = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, PanelCoverBL);
		PanelCoverBL.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BL"];
		PanelCoverBL.Alpha = 0.0F;
		
		PanelCoverBC = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, PanelCoverBC);
		PanelCoverBC.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BC"];
		PanelCoverBC.Alpha = 0.0F;
		
		PanelCoverBR = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, PanelCoverBR);
		PanelCoverBR.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["BR"];
		PanelCoverBR.Alpha = 0.0F;
		
		PanelCoverBD = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, PanelCoverBD);
		// Both BD and LD use the centre slice "CC", a plain fill that Redraw stretches into a dark
		// block and a thin line.
		PanelCoverBD.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
		PanelCoverBD.Alpha = 0.0F;
		
		PanelCoverLD = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, PanelCoverLD);
		PanelCoverLD.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_9SLICE_Dark["CC"];
		PanelCoverLD.Alpha = 0.0F;

		/**
		 * Text
		 */
		
		Star1 = new Sprite(mLoadingGraphicsAtlas);
		// Stars, category texts and checkbox frames are hidden by alpha and faded in. The check
		// marks, phrase and buttons below are hidden by scale and grow in.
		SpriteCollection.PushBack(layer, Star1);
		Star1.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlueStar);
		Star1.Alpha = 0.0F;
		
		Star2 = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, Star2);
		Star2.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_GreyStar);
		Star2.Alpha = 0.0F;
		
		Star3 = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, Star3);
		Star3.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_GreyStar);
		Star3.Alpha = 0.0F;
		
		EscapeText = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(layer, EscapeText);
		EscapeText.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_TallyCategoryEscape);
		EscapeText.Alpha = 0.0F;
		
		CrystalText = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(layer, CrystalText);
		CrystalText.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_TallyCategoryCrystal);
		CrystalText.Alpha = 0.0F;
		
		ChallengeText = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(layer, ChallengeText);
		ChallengeText.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_TallyCategoryChallenge);
		ChallengeText.Alpha = 0.0F;
		
		EscapeCheckbox = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, EscapeCheckbox);
		EscapeCheckbox.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMarkBox);
		EscapeCheckbox.Alpha = 0.0F;
		
		CrystalCheckbox = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, CrystalCheckbox);
		CrystalCheckbox.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMarkBox);
		CrystalCheckbox.Alpha = 0.0F;
		
		ChallengeCheckbox = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, ChallengeCheckbox);
		ChallengeCheckbox.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMarkBox);
		ChallengeCheckbox.Alpha = 0.0F;
		
		// The check marks share the checkbox frames' x position but sit 5 design units higher, as
		// Redraw shows.
		EscapeCheckboxVal = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, EscapeCheckboxVal);
		EscapeCheckboxVal.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMark);
		EscapeCheckboxVal.Scale = 0.0F;
		
		CrystalCheckboxVal = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, CrystalCheckboxVal);
		CrystalCheckboxVal.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMark);
		CrystalCheckboxVal.Scale = 0.0F;
		
		ChallengeCheckboxVal = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, ChallengeCheckboxVal);
		ChallengeCheckboxVal.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_CheckMark);
		ChallengeCheckboxVal.Scale = 0.0F;
		
		Phrase = new Sprite(mLoadingTextAtlas);
		// Phrase starts as the lowest heading and is replaced below when more stars are earned.
		SpriteCollection.PushBack(layer, Phrase);
		Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingGood);
		Phrase.Scale = 0.0F;
		
		// Check Stars
		int numStars = 1;
		
		
		// Finishing the level gives one star, and each of FoundHiddenItem and GotAchievement adds
		// one, so numStars is 1 to 3. For example, a found item with no achievement gives 2: Star2
		// turns blue, the heading becomes Great and the PostLevel_Great intro loads.
		if (CritterEscape.FoundHiddenItem) {
			numStars++;
		}
		if (CritterEscape.GotAchievement) {
			numStars++;
		}
		
		
		// With three stars both grey stars turn blue. The checks run from the highest count down,
		// so each count picks exactly one heading and one intro prefab.
		if (numStars > 2) {
			Star3.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlueStar);
			Star2.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlueStar);
			Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingExcellent);
			
			// Resources.Load returns a plain Object, so the instantiated clone is cast to
			// GameObject. If the path is missing, Instantiate receives null and throws.
			Intro = (GameObject) GameObject.Instantiate(Resources.Load("Intros/PostLevel_Excellent"));
		} else if (numStars > 1) {
			Star2.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlueStar);
			Phrase.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingGreat);

			Intro = (GameObject) GameObject.Instantiate(Resources.Load("Intros/PostLevel_Great"));
		} else {
			Intro = (GameObject) GameObject.Instantiate(Resources.Load("Intros/PostLevel_Good"));
		}
		// Each intro prefab must carry a PostLevel_BaseScript; otherwise IntroScript is null and
		// the PlayIntro call, and every later spin or play call, throws.
		IntroScript = Intro.GetComponent<PostLevel_BaseScript>();
		IntroScript.PlayIntro();
		
		/**
		 * Level Number
		 */
		
		LevelText = new TextLabel(layer, mLoadingTextAtlas, GUIAtlas.LoadingTextAtlas_NUMBERS_YellowLevelNumber);
		
		// The index is compared as a string, so 5 and 0 are matched by value. Chapter 5 shows "B -
		// " with the raw index, while other chapters show index+1. For example, chapter 3 with
		// levelIndex 2 shows "3 - 3".
		if (chapter.Index.ToString() == "5") {
			LevelText.SetText("B - "+levelIndex);
		} else if (chapter.Index.ToString() == "0") {
			// The prologue uses the same index+1 numbering, prefixed with 0.
			LevelText.SetText("0 - "+(levelIndex+1)); // prologue
		} else {
			LevelText.SetText(chapter.Index+" - "+(levelIndex+1));
		}
		// The level label starts transparent and fades in 0.5 s into the timeline.
		LevelText.SetAlpha(0.0F);
		
		/**
		 * Buttons
		 */
		
		ReloadLevel = new Sprite(mLoadingGraphicsAtlas);
		// All three buttons start at scale zero, so they cannot be seen until they grow in between
		// 2.6 and 2.9 s. Clicks are accepted only from 3.0 s.
		SpriteCollection.PushBack(layer, ReloadLevel);
		ReloadLevel.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_StartOverButton);
		ReloadLevel.Scale = 0.0F;
		
		Continue = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, Continue);
		Continue.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_ContinueButton);
		Continue.Scale = 0.0F;
		
		MainMenu = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, MainMenu);
		MainMenu.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_MenuButton);
		MainMenu.Scale = 0.0F;
		
		/**
		 * Challenge Count
		 */
		
		ChallengeCountImg = new Sprite(mLoadingGraphicsAtlas);
		// The tally star sits to the left of the count text, and Redraw centres the two as one
		// group.
		SpriteCollection.PushBack(layer, ChallengeCountImg);
		ChallengeCountImg.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_TallyStar);
		
		ChallengeCountText = new TextLabel(layer, mLoadingTextAtlas, GUIAtlas.LoadingTextAtlas_NUMBERS_WhiteStroked);
		// The negative kerning pulls the digits 2 units closer.
		ChallengeCountText.Kerning = -2.0F;
		// Assumes GetAchievementCount returns an int, which is concatenated as text; for example
		// 42 becomes "42/396".
		ChallengeCountText.SetText(CritterEscape.GetAchievementCount() + "/396");
		
		/**
		 * New Chapter
		 */
		
		if (CritterEscape.UnlockedNewChapter || CritterEscape.UnlockedBonusLevel) {
			// When both flags are set, the new-chapter heading wins over the bonus-level heading.
			// Both cases show the same second "unlocked" line.
			LevelUnlockedImage1 = new Sprite(mLoadingTextAtlas);
			SpriteCollection.PushBack(layer, LevelUnlockedImage1);
			if (CritterEscape.UnlockedNewChapter) {
				LevelUnlockedImage1.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingNewChapter);
			} else {
				LevelUnlockedImage1.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingBonusLevel);
			}
			
			LevelUnlockedImage2 = new Sprite(mLoadingTextAtlas);
			SpriteCollection.PushBack(layer, LevelUnlockedImage2);
			LevelUnlockedImage2.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingUnlocked);
		}
		
		FacebookShare = new Sprite(mLoadingGraphicsAtlas);
		SpriteCollection.PushBack(layer, FacebookShare);
		FacebookShare.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_FacebookShare);
		
		// Close uses this start time to report how long the tally screen stayed open.
		TimeTallyStarted = Time.time;
		
		// Redraw has to run last because it reads texture sizes chosen above and the TotalWidth of
		// labels whose text has just been set.
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	/// <summary>
	/// Recomputes every ScreenPosition from the given size. Most elements are offsets in design
	/// units from the screen centre, multiplied by AspectMod. Redraw changes no alpha or scale, so
	/// it does not restart or skip the fade-ins.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight) {
		
		// Screen y grows downward here, matching DoClick, which flips the mouse y with
		// Screen.height before hit-testing.
		float ScreenWidth = screenWidth;
		float ScreenHeight = screenHeight;
		
		float HalfScreenWidth = ScreenWidth / 2.0F;
		float HalfScreenHeight = ScreenHeight / 2.0F;
		
		float ax = GUIAtlas.AspectMod.x;
		float ay = GUIAtlas.AspectMod.y;
		
		/**
		 * Backgrounds
		 */
		
		BGTopStretch.ScreenPosition = new Rect(0.0F, (40.0F+GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height)*-GUIAtlas.AspectMod.y, ScreenWidth, 40.0F*GUIAtlas.AspectMod.y);
		// Each strip and frame starts just off-screen, and HandleIntroAnimations slides it by an
		// equal offset. With ay = 1 and a top frame 60 tall, BGTopStretch starts at y = -100 and
		// slides +100 to 0 (40 tall), while BGTop starts at -60 and ends at 40, just below the
		// strip. At the bottom, BGBottomStretch ends at ScreenHeight - 30, and BGBottom ends flush
		// above it.
		BGBottomStretch.ScreenPosition = new Rect(0.0F, ScreenHeight+GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height*GUIAtlas.AspectMod.y, ScreenWidth, 30.0F*GUIAtlas.AspectMod.y);

		// BGTop and BGBottom keep their texture heights but stretch across the full screen width.
		BGTop.ScreenPosition = new Rect(0.0F, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height*-GUIAtlas.AspectMod.y, ScreenWidth, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height*GUIAtlas.AspectMod.y);
		BGBottom.ScreenPosition = new Rect(0.0F, ScreenHeight, ScreenWidth, GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height*GUIAtlas.AspectMod.y);
		
		/**
		 * Panels
		 */
		
		float panelXOff = (165.0F * GUIAtlas.AspectMod.x);
		// The panel column sits 165 units right of the screen centre and 10 units up. The level
		// text, Star2 and the phrase use the same +165 offset, so they line up on the panel's
		// centre.
		float panelYOff = (10.0F * GUIAtlas.AspectMod.y);
		
		// The covers below are placed from this same panel centre, so changing panelXOff or
		// panelYOff moves them with the panel.
		MainPanel.SetPosition(new Vector2(HalfScreenWidth+panelXOff, HalfScreenHeight-panelYOff));
		
		// BR starts 106 units right of the panel centre, BL ends 106 units left, and BC spans the
		// 212 units between them. All three sit 116 units below the centre and form a strip along
		// the panel's bottom.
		PanelCoverBR.ScreenPosition = new Rect(HalfScreenWidth+panelXOff + (106.0F*ax), HalfScreenHeight-panelYOff + (116.0F*ay), PanelCoverBR.TexturePosition.width*ax, PanelCoverBR.TexturePosition.height*ay);
		PanelCoverBL.ScreenPosition = new Rect(HalfScreenWidth+panelXOff - (106.0F+PanelCoverBL.TexturePosition.width)*ax, HalfScreenHeight-panelYOff + (116.0F*ay), PanelCoverBL.TexturePosition.width*ax, PanelCoverBL.TexturePosition.height*ay);
		PanelCoverBC.ScreenPosition = new Rect(HalfScreenWidth+panelXOff - (106.0F*ax), HalfScreenHeight-panelYOff + (116.0F*ay), 212.0F*ax, PanelCoverBL.TexturePosition.height*ay);
		PanelCoverBD.ScreenPosition = new Rect((HalfScreenWidth+panelXOff) - (102.0F+PanelCoverBL.TexturePosition.width)*ax, HalfScreenHeight-panelYOff + -38*ay, (208.0F + (PanelCoverBL.TexturePosition.width*2))*ax, 154.0F*ay);
		PanelCoverLD.ScreenPosition = new Rect((HalfScreenWidth+panelXOff) - (102.0F+PanelCoverBL.TexturePosition.width)*ax, HalfScreenHeight-panelYOff + -50*ay, (208.0F + (PanelCoverBL.TexturePosition.width*2))*ax, 5.0F*ay);
		
		/**
		 * Text
		 */
		
		// Level Number
		LevelText.SetPosition(new Rect(HalfScreenWidth - (LevelText.TotalWidth*0.5F - 165) * GUIAtlas.AspectMod.x, (LevelText.TotalHeight*-0.5F+50)*GUIAtlas.AspectMod.y, 0.0F, 0.0F));
		
		// Buttons
		MainMenu.ScreenPosition = new Rect(HalfScreenWidth + (MainMenu.TexturePosition.width*-0.5F + 30)*GUIAtlas.AspectMod.x,
		                                   HalfScreenHeight + (MainMenu.TexturePosition.height*-0.5F + 170)*GUIAtlas.AspectMod.y, 
		                                   MainMenu.TexturePosition.width*GUIAtlas.AspectMod.x, 
		                                   MainMenu.TexturePosition.height*GUIAtlas.AspectMod.y);
		// MainMenu, ReloadLevel and Continue sit 170 units below the screen centre at x offsets
		// 30, 170 and 310, each centred on its offset by subtracting half its texture size.
		ReloadLevel.ScreenPosition = new Rect(HalfScreenWidth + (ReloadLevel.TexturePosition.width*-0.5F + 170)*GUIAtlas.AspectMod.x,
		                                      HalfScreenHeight + (ReloadLevel.TexturePosition.height*-0.5F + 170)*GUIAtlas.AspectMod.y, 
		                                      ReloadLevel.TexturePosition.width*GUIAtlas.AspectMod.x, 
		                                      ReloadLevel.TexturePosition.height*GUIAtlas.AspectMod.y);
		Continue.ScreenPosition = new Rect(HalfScreenWidth + (Continue.TexturePosition.width*-0.5F + 310)*GUIAtlas.AspectMod.x,
		                                   HalfScreenHeight + (Continue.TexturePosition.height*-0.5F + 170)*GUIAtlas.AspectMod.y, 
		                                   Continue.TexturePosition.width*GUIAtlas.AspectMod.x, 
		                                   Continue.TexturePosition.height*GUIAtlas.AspectMod.y);
		
		// Stars
		Star1.ScreenPosition = new Rect(HalfScreenWidth + (Star1.TexturePosition.width*-0.5F + 88)*GUIAtlas.AspectMod.x,
		                                      HalfScreenHeight + (Star1.TexturePosition.height*-0.5F + -105)*GUIAtlas.AspectMod.y, 
		                                      Star1.TexturePosition.width*GUIAtlas.AspectMod.x, 
		                                      Star1.TexturePosition.height*GUIAtlas.AspectMod.y);
		// The stars are centred at x offsets 88, 165 and 242, which puts them 77 units apart and
		// symmetric about the panel column. All three sit 105 units above the screen centre.
		Star2.ScreenPosition = new Rect(HalfScreenWidth + (Star2.TexturePosition.width*-0.5F + 165)*GUIAtlas.AspectMod.x,
		                                      HalfScreenHeight + (Star2.TexturePosition.height*-0.5F + -105)*GUIAtlas.AspectMod.y, 
		                                      Star2.TexturePosition.width*GUIAtlas.AspectMod.x, 
		                                      Star2.TexturePosition.height*GUIAtlas.AspectMod.y);
		Star3.ScreenPosition = new Rect(HalfScreenWidth + (Star3.TexturePosition.width*-0.5F + 242)*GUIAtlas.AspectMod.x,
		                                      HalfScreenHeight + (Star3.TexturePosition.height*-0.5F + -105)*GUIAtlas.AspectMod.y, 
		                                      Star3.TexturePosition.width*GUIAtlas.AspectMod.x, 
		                                      Star3.TexturePosition.height*GUIAtlas.AspectMod.y);
		
		// Category Headings
		EscapeText.ScreenPosition = new Rect(HalfScreenWidth + 105*GUIAtlas.AspectMod.x, 
		                                     HalfScreenHeight + (EscapeText.TexturePosition.height * -0.5F - 10) * GUIAtlas.AspectMod.y,
		                                     EscapeText.TexturePosition.width * GUIAtlas.AspectMod.x,
		                                     EscapeText.TexturePosition.height * GUIAtlas.AspectMod.y);
		// The category texts are left-aligned at +105 units, and the checkbox frames at +55 share
		// their rows at -10, +30 and +70, which are 40 units apart.
		CrystalText.ScreenPosition = new Rect(HalfScreenWidth + 105*GUIAtlas.AspectMod.x, 
		                                      HalfScreenHeight + (CrystalText.TexturePosition.height * -0.5F + 30) * GUIAtlas.AspectMod.y,
		                                      CrystalText.TexturePosition.width * GUIAtlas.AspectMod.x,
		                                      CrystalText.TexturePosition.height * GUIAtlas.AspectMod.y);
		ChallengeText.ScreenPosition = new Rect(HalfScreenWidth + 105*GUIAtlas.AspectMod.x, 
		                                        HalfScreenHeight + (ChallengeText.TexturePosition.height * -0.5F + 70) * GUIAtlas.AspectMod.y,
		                                        ChallengeText.TexturePosition.width * GUIAtlas.AspectMod.x,
		                                        ChallengeText.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		// Category Checkboxes
		EscapeCheckbox.ScreenPosition = new Rect(HalfScreenWidth + 55*GUIAtlas.AspectMod.x, 
		                                         HalfScreenHeight + (EscapeCheckbox.TexturePosition.height * -0.5F - 10) * GUIAtlas.AspectMod.y,
		                                         EscapeCheckbox.TexturePosition.width * GUIAtlas.AspectMod.x,
		                                         EscapeCheckbox.TexturePosition.height * GUIAtlas.AspectMod.y);
		// The order of rows here is escape, crystal, challenge, matching the order of the fade-ins
		// and check marks in HandleIntroAnimations.
		CrystalCheckbox.ScreenPosition = new Rect(HalfScreenWidth + 55*GUIAtlas.AspectMod.x, 
		                                          HalfScreenHeight + (CrystalCheckbox.TexturePosition.height * -0.5F + 30) * GUIAtlas.AspectMod.y,
		                                          CrystalCheckbox.TexturePosition.width * GUIAtlas.AspectMod.x,
		                                          CrystalCheckbox.TexturePosition.height * GUIAtlas.AspectMod.y);
		ChallengeCheckbox.ScreenPosition = new Rect(HalfScreenWidth + 55*GUIAtlas.AspectMod.x, 
		                                            HalfScreenHeight + (ChallengeCheckbox.TexturePosition.height * -0.5F + 70) * GUIAtlas.AspectMod.y,
		                                            ChallengeCheckbox.TexturePosition.width * GUIAtlas.AspectMod.x,
		                                            ChallengeCheckbox.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		// Check marks
		EscapeCheckboxVal.ScreenPosition = new Rect(HalfScreenWidth + 55*GUIAtlas.AspectMod.x, 
		                                         HalfScreenHeight + (EscapeCheckboxVal.TexturePosition.height * -0.5F - 15) * GUIAtlas.AspectMod.y,
		                                         EscapeCheckboxVal.TexturePosition.width * GUIAtlas.AspectMod.x,
		                                         EscapeCheckboxVal.TexturePosition.height * GUIAtlas.AspectMod.y);
		// Check mark rows are at -15, +25 and +65, each 5 units above its frame's row.
		CrystalCheckboxVal.ScreenPosition = new Rect(HalfScreenWidth + 55*GUIAtlas.AspectMod.x, 
		                                          HalfScreenHeight + (CrystalCheckboxVal.TexturePosition.height * -0.5F + 25) * GUIAtlas.AspectMod.y,
		                                          CrystalCheckboxVal.TexturePosition.width * GUIAtlas.AspectMod.x,
		                                          CrystalCheckboxVal.TexturePosition.height * GUIAtlas.AspectMod.y);
		ChallengeCheckboxVal.ScreenPosition = new Rect(HalfScreenWidth + 55*GUIAtlas.AspectMod.x, 
		                                            HalfScreenHeight + (ChallengeCheckboxVal.TexturePosition.height * -0.5F + 65) * GUIAtlas.AspectMod.y,
		                                            ChallengeCheckboxVal.TexturePosition.width * GUIAtlas.AspectMod.x,
		                                            ChallengeCheckboxVal.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		// Phrase
		Phrase.ScreenPosition = new Rect(HalfScreenWidth - (Phrase.TexturePosition.width*0.5F-165)*GUIAtlas.AspectMod.x, HalfScreenHeight + (Phrase.TexturePosition.height*-0.5F-185)*GUIAtlas.AspectMod.y, Phrase.TexturePosition.width*GUIAtlas.AspectMod.x, Phrase.TexturePosition.height*GUIAtlas.AspectMod.y);
		
		// Challenge Count
		ChallengeCountImg.ScreenPosition = new Rect(HalfScreenWidth+panelXOff - ((ChallengeCountImg.TexturePosition.width+ChallengeCountText.TotalWidth)*GUIAtlas.AspectMod.x)*0.5F, ScreenHeight - 44F*GUIAtlas.AspectMod.y - ChallengeCountImg.TexturePosition.height*GUIAtlas.AspectMod.y*0.5F, ChallengeCountImg.TexturePosition.width*GUIAtlas.AspectMod.x, ChallengeCountImg.TexturePosition.height*GUIAtlas.AspectMod.y);
		// The text is centred 40 units above the bottom edge, while the image is centred 44 units
		// above it.
		ChallengeCountText.SetPosition(new Rect(ChallengeCountImg.ScreenPosition.x + ChallengeCountImg.ScreenPosition.width + 10.0F*GUIAtlas.AspectMod.x, ScreenHeight - 40F*GUIAtlas.AspectMod.y - ChallengeCountText.TotalHeight*GUIAtlas.AspectMod.y*0.5F, 0.0F, 0.0F));
		
		// New Chapter Unlocked Banner
		if (CritterEscape.UnlockedNewChapter || CritterEscape.UnlockedBonusLevel) {
			// Subtracting -100 puts the banner 100 units below the screen centre. These banners
			// sit at fixed left x positions of 100 and 130 and do not follow the panel.
			LevelUnlockedImage1.ScreenPosition = new Rect(100*ax, HalfScreenHeight - (-100) *ay, LevelUnlockedImage1.TexturePosition.width*ax, LevelUnlockedImage1.TexturePosition.height*ay);
			LevelUnlockedImage2.ScreenPosition = new Rect(130*ax, HalfScreenHeight - (-165) *ay, LevelUnlockedImage2.TexturePosition.width*ax, LevelUnlockedImage2.TexturePosition.height*ay);
		}
		
		// Facebook Button
		FacebookShare.ScreenPosition = new Rect(ScreenWidth - (FacebookShare.TexturePosition.width+30F) * GUIAtlas.AspectMod.x, ScreenHeight - (FacebookShare.TexturePosition.height+20F) * GUIAtlas.AspectMod.y, FacebookShare.TexturePosition.width * GUIAtlas.AspectMod.x, FacebookShare.TexturePosition.height * GUIAtlas.AspectMod.y);
	}
	
	/// <summary>
	/// Only reports elapsed Time.time since Setup; it does not remove sprites or stop the
	/// coroutine.
	/// </summary>
	public static void Close() {
		
		// Uses Time.time, while the intro timeline uses realtimeSinceStartup, so the two clocks
		// can differ if the time scale changes.
		CritterEscape.TrackEvent("Time Logged In Tally Screen",
			Time.time - TimeTallyStarted, true);
	}
	
	// State
	public enum MenuState {
		/// <summary>
		/// AlertButtonClicked reads this state when "Okay" is pressed. The share, login and
		/// completion callbacks write it.
		/// </summary>
		DEFAULT = 0,
		FB_LOGIN = 1,
		FB_POST = 2,
		FB_DONE = 3,
		TWI_LOGIN = 4,
		TWI_POST = 5,
		TWI_DONE = 6,
	}

	/// <summary>
	/// Start assigns this, so it refers to the most recently started instance.
	/// </summary>
	public static PostLevelMenu PostLevelMenuInstance;
	
	/**
	 * VARIABLES
	 */
	
	public static MenuState CurrentMenuState = 0;
	/// <summary>
	/// Start logs the value of adCounter.
	/// </summary>
	public static int adCounter;
	
	// Declarations
	protected bool bgShown, panelShown, star1Shown, phraseShown, levelTextShown, star2Shown, star3Shown, reloadShown, mainMenuShown, continueShown, clicksUnlocked, escapeCheckShown, crystalCheckShown, challengeCheckShown;
	/// <summary>
	/// Press and release points are in top-left-origin screen coordinates, and each pair is kept
	/// until the next press and release.
	/// </summary>
	protected Vector2 mouseDown, mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;

	/// <summary>
	/// While ClickReceived is true, DoUpdate reads no input at all. It is static, so a callback or
	/// another class can release the lock.
	/// </summary>
	public static bool ClickReceived;
	protected bool isReadyToReceiveClicks = false;

	/// <summary>
	/// CoroutineUpdate checks these loading flags in the order main, next level, same level, and
	/// the first one that is true decides the scene.
	/// </summary>
	protected bool isLoadingMain = false;
	protected bool isLoadingNextLevel = false;
	protected bool isLoadingSameLevel = false;
	protected bool isShowingInterstitial = false;
	/// <summary>
	/// Once newSceneLoading is set, CoroutineUpdate's loop ends, so the scene load is requested
	/// only once and the timeline stops updating.
	/// </summary>
	protected bool newSceneLoading = false;
	
	/// <summary>
	/// When true, the button coroutines go through DisplayInterstitial instead of setting their
	/// loading flag directly. It starts false.
	/// </summary>
	protected bool NeedsInterstitialAd = false;
	protected bool AdLoadComplete = false;

	/// <summary>
	/// A startTime of 0 means the timeline has not started. HandleIntroAnimations sets it on its
	/// first call.
	/// </summary>
	protected float startTime = 0;

	private static Dictionary<string,int> kw;
	private static Dictionary<string,int> kx;
	private static Dictionary<string,int> ky;
	private static Dictionary<string,int> kz;
	
	/// <summary>
	/// Setup writes TimeTallyStarted and Close reads it.
	/// </summary>
	public static float TimeTallyStarted;
	
	/// <summary>
	/// ContinueClicked waits while AskingForRating is true. Only the "Awesome" and "Later" alert
	/// buttons clear it.
	/// </summary>
	public static bool AskingForRating = false;
	
	public static bool HasPostedToFacebook;

	/// <summary>
	/// Awake starts the loop at once, but the loop's first step waits for the end of the frame, so
	/// Setup must have run before then.
	/// </summary>
	private void Awake() {

		// Resetting these fields ensures the timeline restarts and clicks stay locked until the
		// 3.0 s unlock.
		startTime = 0;
		isReadyToReceiveClicks = false;
		ClickReceived = false;
		StartCoroutine(CoroutineUpdate());
		
		
	}
	
	/// <summary>
	/// Start stores this instance in the static PostLevelMenuInstance.
	/// </summary>
	void Start() {
		Debug.Log("Ad Counter: " + adCounter);
		PostLevelMenuInstance = this;
	}

	/// <summary>
	/// Waits one frame and then sets the loading flag that matches the source. An unknown source
	/// sets no flag, so the screen stays locked with ClickReceived true.
	/// </summary>
	private IEnumerator DisplayInterstitial(string source) {
		Debug.Log("************** Wants to display Interstitial Ad [" + CritterEscape.ChartBoostCounter + "] **************");
		
		// wait a frame
		yield return null;		

		// The three sources match the strings passed by the three button coroutines.
		switch(source) {
		case "mainmenu": isLoadingMain = true; break;
		case "continue": isLoadingNextLevel = true; break;
		case "reload": isLoadingSameLevel = true; break;
		}
	}
	
	/// <summary>
	/// Each of these ad callbacks only clears isShowingInterstitial; scene loading goes on through
	/// the flags set by DisplayInterstitial.
	/// </summary>
	public void OnInterstitialLoadFailed() {
		Debug.Log("*************************  Interstitial Ad Failed to Load  *************************");
		isShowingInterstitial = false;
	}
	
	public void OnMoreAppsLoadFailed() {
		isShowingInterstitial = false;
	}

	/// <summary>
	/// Every type value reaches the same code, so the type is only logged.
	/// </summary>
	public void OnInsterstitialCompleted(string type) {
		Debug.Log("*************************  Interstitial Ad Shown [" + type + "]  *************************");
		switch (type) {
		case "dismiss":
		case "close":
			break;
		case "click":
			break;
		}
		
		isShowingInterstitial = false;
	}

	public void OnMoreAppsClosed(string type) {
		switch (type) {
		case "dismiss":
		case "close":
			break;
		case "click":
			break;
		}
		
		isShowingInterstitial = false;
	}

	/// <summary>
	/// Runs until a scene load has been requested. Each pass either starts a pending load or runs
	/// one frame of input and animation.
	/// </summary>
	private IEnumerator CoroutineUpdate() {


		while(!newSceneLoading) {
			
			// Waiting for the end of the frame runs each pass after the frame has rendered.
			yield return new WaitForEndOfFrame();
			
			if (isLoadingMain) {
				Debug.Log("Loading Main Menu");
				// When CurrentChapter is 0, "main menu" returns to chapter select; otherwise it
				// returns to level select.
				if (CritterEscape.CurrentChapter == 0) {
					CritterEscape.ReturnToChapterSelect();
				} else {
					CritterEscape.ReturnToLevelSelect();
				}
				// Setting this stops the loop after this pass, so the load call is not repeated on
				// later frames.
				newSceneLoading = true;
			} else if (isLoadingNextLevel) {
				CritterEscape.NextLevel();
				newSceneLoading = true;
			} else if (isLoadingSameLevel) {
				if (CritterEscape.CurrentChapter == 0) {
					CritterEscape.ReloadPrologueLevel();
				} else {
					CritterEscape.TrackEvent("Levels Replayed", true);
					CritterEscape.LoadLevel(CritterEscape.CurrentLevel);
				}
				newSceneLoading = true;
			} else {
				// Input and the intro timeline run only while no load is pending.
				DoUpdate();
				HandleIntroAnimations();
			}
		}
	}

	private void DoUpdate () {
		
		// Once any button coroutine sets ClickReceived, input is ignored entirely until something
		// clears it again. Only the share button once it has checked the connection, the alert
		// callbacks and the login-fail callback do that.
		if (isReadyToReceiveClicks && !ClickReceived) {
			// GetKey reports the held state, not an edge. DoClick finds presses and releases by
			// comparing this value with the previous frame's value.
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			// The held state is stored after DoClick so that the next frame compares against this
			// one.
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
	
	/**
	 * Function: DoClick()
	 **/
	public void DoClick() {
		// Only a release acts. A button fires when both the press point and the release point fall
		// inside its rect, and the swipe check runs regardless of whether a button was hit.
		float x = Input.mousePosition.x;
		// Flipping y to a top-left origin makes the mouse point comparable with the sprites'
		// ScreenPosition rects.
		float y = Screen.height - Input.mousePosition.y;
		
		// Mouse Down this frame
		if (!mouseDownLastFrame && mouseDownThisFrame) {
			// The press point is recorded only on the frame the button goes down, and it stays
			// unchanged while the button is held.
			mouseDown = new Vector2(x,y);
		}
		
		// Mouse Up this frame
		if (mouseDownLastFrame && !mouseDownThisFrame) {
			
			mouseUp = new Vector2(x,y);
			
			// The checks are chained with else, so at most one button coroutine starts per
			// release, in the order reload, main menu, continue, share.
			if (ReloadLevel.ScreenPosition.Contains(mouseDown) && 
				ReloadLevel.ScreenPosition.Contains(mouseUp)) {
				// Coroutines are started by name, so renaming a click method makes the call fail
				// at runtime rather than at compile time.
				StartCoroutine("ReloadLevelClicked");
			} else if (MainMenu.ScreenPosition.Contains(mouseDown) && 
				MainMenu.ScreenPosition.Contains(mouseUp)) {
				StartCoroutine("MainMenuClicked");
			} else if (Continue.ScreenPosition.Contains(mouseDown) && 
				Continue.ScreenPosition.Contains(mouseUp)) {
				StartCoroutine("ContinueClicked");
			} else if (FacebookShare.ScreenPosition.Contains(mouseDown) && 
				FacebookShare.ScreenPosition.Contains(mouseUp)) {
				StartCoroutine("FacebookShareClicked");
			}			
			
			// A horizontal travel of more than 100 design units counts as a swipe. With ax = 1.5
			// the threshold is 150 px, so a press at x = 200 and release at x = 400 calls
			// SpinRight.
			if ((mouseUp.x - mouseDown.x) > 100 * GUIAtlas.AspectMod.x) {
				IntroScript.SpinRight();
			} else if ((mouseDown.x - mouseUp.x) > 100 * GUIAtlas.AspectMod.x) {
				IntroScript.SpinLeft();
			}
		}
	}
	
	/// <summary>
	/// Takes the reload path: lock input, play the animation and sound, wait 2 s, count the replay,
	/// show the loading overlay, wait 1 s, then request the reload directly or through
	/// DisplayInterstitial.
	/// </summary>
	private IEnumerator ReloadLevelClicked() {

		// ClickReceived stays true for the rest of the screen, and only the scene change ends it.
		ClickReceived = true;
		
		// Play Animations
		IntroScript.PlayReload();
		
		SelrolinGUIInterpolation.InterpolateGUI(ReloadLevel, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 2.0F);
		CritterEscape.PlaySound(CritterEscape.InterLevelControl.sRetry, new Vector3(0.0F, 0.0F, 0.0F));

		// The 2 s wait matches the 2 s thump animation started above.
		yield return new WaitForSeconds(2.0F);

		// The pre-increment stores and reports the new total, so the first replay reports 1.
		AchievementsManager.CheckForAchievement("LevelsReplayed", ++CritterEscape.LevelsReplayed);
		
		// Setup Loading Screen
		SetupLoadingScreen();

		// This 1 s wait gives the loading overlay time to fade in before the scene changes.
		yield return new WaitForSeconds(1.0F);
		
		// Show Interstitial Ad
		if (NeedsInterstitialAd) {
			// If NeedsInterstitialAd is set, DisplayInterstitial sets isLoadingSameLevel one frame
			// later.
			StartCoroutine(DisplayInterstitial("reload"));
		} else {
			isLoadingSameLevel = true;
		}
	}
	
	/// <summary>
	/// Follows the same sequence as ReloadLevelClicked, with an optional rating prompt between the
	/// loading overlay and the final wait.
	/// </summary>
	private IEnumerator ContinueClicked() {

		ClickReceived = true;
		
		// Play Animations
		IntroScript.PlayNext();
		
		SelrolinGUIInterpolation.InterpolateGUI(Continue, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 2.0F);
		CritterEscape.PlaySound(CritterEscape.InterLevelControl.sNext, new Vector3(0.0F, 0.0F, 0.0F));
		
		// SetupLoadingScreen runs before the rating check, so the prompt appears over the faded-in
		// overlay.
		yield return new WaitForSeconds(2.0F);

		// Setup Loading Screen
		SetupLoadingScreen();

			//Prompt for app rating
		if (PlayerPrefs.GetInt("RVWDON") != 1 && PlayerPrefs.GetInt("RVWCTR") >= 3) {
			// The prompt appears only when "RVWDON" is not 1 and "RVWCTR" is at least 3. The
			// counter is set to 0 before the alert is shown, so the prompt is not repeated on the
			// next continue.
			PlayerPrefs.SetInt("RVWCTR", 0);
			AskingForRating = true;
			CritterEscape.ShowAlert("Rate this app", "Enjoying the game? Please take a moment to rate it.", new List<string> { "Awesome", "Later" });
			// The coroutine waits frame by frame until AlertButtonClicked clears AskingForRating;
			// any other button text leaves it waiting.
			while (AskingForRating) {
				yield return null;
			}			
		}

		// After the prompt closes, the same 1 s wait still runs before the next level is
		// requested.
		yield return new WaitForSeconds(1.0F);
		
		// Show Interstitial Ad
		if (NeedsInterstitialAd) {
			StartCoroutine(DisplayInterstitial("continue"));
		} else {
			isLoadingNextLevel = true;
		}
		
	}
	
	/// <summary>
	/// Follows the same sequence as ReloadLevelClicked, minus the replay counter. CoroutineUpdate
	/// picks the destination menu from CurrentChapter.
	/// </summary>
	private IEnumerator MainMenuClicked() {

		ClickReceived = true;
		
		// Play Animations
		IntroScript.PlayMain();
		
		SelrolinGUIInterpolation.InterpolateGUI(MainMenu, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 2.0F);
		CritterEscape.PlaySound(CritterEscape.InterLevelControl.sMain, new Vector3(0.0F, 0.0F, 0.0F));
		
		yield return new WaitForSeconds(2.0F);
		
		// Setup Loading Screen
		SetupLoadingScreen();
		
		yield return new WaitForSeconds(1.0F);
		
		// Show Interstitial Ad
		if (NeedsInterstitialAd) {
			StartCoroutine(DisplayInterstitial("mainmenu"));
		} else {
			isLoadingMain = true;
		}
	}
	
	/// <summary>
	/// Unlike the other buttons, the share button releases the lock again after 0.3 s, whether or
	/// not a connection is available.
	/// </summary>
	private IEnumerator FacebookShareClicked() {

		// The lock blocks further input while the thump animation and sound play.
		ClickReceived = true;

		SelrolinGUIInterpolation.InterpolateGUI(FacebookShare, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 2.0F);
		
		CritterEscape.PlaySound(CritterEscape.sClick, new Vector3(0.0F, 0.0F, 0.0F));
		yield return new WaitForSeconds(0.3F);
		
		// check internet
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			// When offline, the state is set to DEFAULT, so the alert's "Okay" falls through
			// AlertButtonClicked without changing anything.
			CurrentMenuState = MenuState.DEFAULT;
			Debug.Log("No Internet Connection available.");
			ClickReceived = false;
			CritterEscape.ShowAlert("Error", "Internet not available", "Okay");
			yield return 0;
		} else {
			// When the connection check passes, only the lock is cleared here.
			ClickReceived = false;
		}
	}
	
	/// <summary>
	/// AlertButtonClicked dispatches on the button's label, so each case must match the exact label
	/// passed to ShowAlert.
	/// </summary>
	private void AlertButtonClicked(string text) {
		
		Debug.Log("AlertButtonClicked: " + text);
		
		switch (text) {
			// "Awesome" marks the prompt done, resets its counter, grants 50 crystals, tracks the
			// event, opens the rating page and releases ContinueClicked.
			case "Awesome":
				PlayerPrefs.SetInt("RVWCTR", 0);
				PlayerPrefs.SetInt("RVWDON", 1);
				CritterEscape.PlayerCrystalsEarned += 50;
				CritterEscape.TrackEvent("userRatedTheApp");
				Application.OpenURL("http://www.studio.example/ratethisapp_android_googleplay.php");
				AskingForRating = false;
				break;
			case "Later":
				PlayerPrefs.SetInt("RVWCTR", 0);
				AskingForRating = false;
				break;
			// "Okay" depends on the share state: FB_LOGIN and FB_DONE clear the input lock, and
			// FB_DONE also returns to DEFAULT. FB_POST and DEFAULT leave everything unchanged.
			case "Okay":
				Debug.Log("CurrentMenuState: " + CurrentMenuState);
				switch(CurrentMenuState) {
					case MenuState.FB_LOGIN: 
						Debug.Log("Logging in to Facebook.");
						ClickReceived = false;
						break;
					case MenuState.FB_POST: 
						break;
					case MenuState.FB_DONE: 
						ClickReceived = false;
						CurrentMenuState = MenuState.DEFAULT; 
						break;
				}
				break;
			// "Cancel" always resets the state and releases the input lock.
			case "Cancel":
				CurrentMenuState = MenuState.DEFAULT;
				ClickReceived = false;
				break;
		}
	}
	
	public void PostToFacebook() {
		
		Debug.Log("Posting to Facebook.");
		ChapterData chapter = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];
		// Reduces CurrentLevel to a 1-based position within a block of 36. For example, level 40
		// gives (39 % 36) + 1 = 4, and level 36 gives 36.
		int levelNumber = (CritterEscape.CurrentLevel-1)%36+1;
	}
	
	public void OnFacebookLogin() {
		
		// Input is locked again before PostToFacebook runs, so further clicks wait for an alert
		// button to release it.
		ClickReceived = true;
		Debug.Log("Logged in to Facebook.");
		PostToFacebook();
	}
	
	public void OnFacebookLoginFail(string error) {
		
		// Releases the lock and resets the state, so the alert's "Okay" then does nothing further.
		ClickReceived = false;
		Debug.Log("Failed to log in to Facebook.");
		CurrentMenuState = MenuState.DEFAULT;
		CritterEscape.ShowAlert("Login Failed", error, "Okay");
	}
	
	/// <summary>
	/// Both branches set FB_DONE, so the next "Okay" releases the lock and returns the state to
	/// DEFAULT. Only a null error grants the 5 crystals.
	/// </summary>
	static void completionHandler(string error, object result) {
		
		Debug.Log("Successfully posted to Facebook.");
		if(error != null) {
			Debug.LogError(error);
			CurrentMenuState = MenuState.FB_DONE;
			CritterEscape.ShowAlert("Error", "Unable to connect to Facebook server.", "Okay");
		} else {
			ResultLogger.logObject(result);
			CurrentMenuState = MenuState.FB_DONE;
			CritterEscape.PlayerCrystalsEarned += 5;
		}
	}
	
	/// <summary>
	/// Adds a full-screen black sprite and a centred loading label to the screen's layer, both
	/// fading from transparent. Each button coroutine calls this once, because the input lock
	/// prevents a second press.
	/// </summary>
	public void SetupLoadingScreen() {
		
		float ScreenWidth = Screen.width;
		float ScreenHeight = Screen.height;
		
		float HalfScreenWidth = ScreenWidth / 2.0F;
		float HalfScreenHeight = ScreenHeight / 2.0F;
		
		float ax = GUIAtlas.AspectMod.x;
		float ay = GUIAtlas.AspectMod.y;
		
		// Loading BG
		LoadingBG = new Sprite(mLoadingGraphicsAtlas);
		// Pushed after every other sprite on the layer, these sit at the end of the collection.
		SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
		LoadingBG.TexturePosition = new Rect(GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlackSpace);
		LoadingBG.Alpha = 0.0F;
		
		// Loading
		Loading = new Sprite(mLoadingTextAtlas);
		SpriteCollection.PushBack(mLoadingLayer, Loading);
		Loading.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_WhiteStrokedLoading);
		Loading.Alpha = 0.0F;
		
		// Position it
		LoadingBG.ScreenPosition = new Rect(0.0F, 0.0F, ScreenWidth, ScreenHeight);
		// The label is centred on the screen itself, not on the panel column.
		Loading.ScreenPosition = new Rect(HalfScreenWidth - Loading.TexturePosition.width*ax*0.5F, 
		                                  HalfScreenHeight - Loading.TexturePosition.height*ay*0.5F, 
		                                  Loading.TexturePosition.width*ax, 
		                                  Loading.TexturePosition.height*ay);
		
		// Cascade them in
		SelrolinGUIInterpolation.InterpolateGUI(LoadingBG, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.4F);
		// The background becomes opaque in 0.4 s and the label in 1 s, both within the 1 s wait
		// that follows in the button coroutines.
		SelrolinGUIInterpolation.InterpolateGUI(Loading, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 1.0F);
	}
	
	/// <summary>
	/// Each block fires once when the elapsed time passes its threshold and then sets its flag.
	/// Blocks are independent, so their order in the source does not matter, and one long frame can
	/// fire several at once.
	/// </summary>
	public void HandleIntroAnimations() {

		// Starts the clock on the first call. realtimeSinceStartup is not affected by
		// Time.timeScale, so the timeline runs even when game time is scaled.
		if (startTime == 0) {	startTime = Time.realtimeSinceStartup;	}
		// In time order the steps run at 0.1 s backgrounds, 0.3 s panel, 0.5 s level text, 0.6 to
		// 0.8 s stars and rows, 1.3 to 1.7 s check marks, 1.8 s phrase, 2.6 to 2.9 s buttons and
		// 3.0 s click unlock.
		float deltaTime = Time.realtimeSinceStartup - startTime;
		
		/**
		 * Backgrounds
		 */
		if (deltaTime > 0.1F && !bgShown) {
			
			bgShown = true;
			
			// Each slide distance equals the off-screen offset Redraw gave that sprite, so every
			// strip and frame ends exactly at its resting position.
			SelrolinGUIInterpolation.InterpolateGUI(BGTopStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.0F, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height+40)*GUIAtlas.AspectMod.y, 0.0F), 0.2F);
			SelrolinGUIInterpolation.InterpolateGUI(BGBottomStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.0F, -(GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height+30)*GUIAtlas.AspectMod.y, 0.0F), 0.2F);
			
			SelrolinGUIInterpolation.InterpolateGUI(BGTop, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.0F, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameTop.height+40)*GUIAtlas.AspectMod.y, 0.0F), 0.2F);
			SelrolinGUIInterpolation.InterpolateGUI(BGBottom, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.0F, (GUIAtlas.LoadingTextAtlas_GRAPHIC_FrameBottom.height+30)*-GUIAtlas.AspectMod.y, 0.0F), 0.2F);

		}
		
		/**
		 * Panel
		 */
		if (deltaTime > 0.3F && !panelShown) {
		
			panelShown = true;
			
			// The panel reaches full opacity, while its covers rise only to 0.3 over the same 0.3
			// s.
			MainPanel.AnimateAlpha(1.0F, 0.3F, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
			
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBL, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.3F, 0.0F, 0.0F), 0.3F);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBC, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.3F, 0.0F, 0.0F), 0.3F);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBR, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.3F, 0.0F, 0.0F), 0.3F);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.3F, 0.0F, 0.0F), 0.3F);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverLD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.3F, 0.0F, 0.0F), 0.3F);
		
		}
		
		/**
		 * Level
		 */
		if (deltaTime > 0.5F && !levelTextShown) {
			
			levelTextShown = true;
			
			LevelText.AnimateAlpha(1.0F, 0.3F, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
			
		}
		
		/**
		 * Star1
		 */
		if (deltaTime > 0.6F && !star1Shown) {

			star1Shown = true;
			
			// Each star fades in together with its category row, one row every 0.1 s.
			SelrolinGUIInterpolation.InterpolateGUI(Star1, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);
			
			SelrolinGUIInterpolation.InterpolateGUI(EscapeText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);
			SelrolinGUIInterpolation.InterpolateGUI(EscapeCheckbox, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);
			
		}
		
		/**
		 * Star2
		 */
		if (deltaTime > 0.7F && !star2Shown) {
		
			star2Shown = true;
			
			SelrolinGUIInterpolation.InterpolateGUI(Star2, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);
			
			SelrolinGUIInterpolation.InterpolateGUI(CrystalText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);
			SelrolinGUIInterpolation.InterpolateGUI(CrystalCheckbox, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);
			
		}
		
		/**
		 * Star3
		 */
		if (deltaTime > 0.8F && !star3Shown) {
		
			star3Shown = true;
			
			SelrolinGUIInterpolation.InterpolateGUI(Star3, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);
			
			SelrolinGUIInterpolation.InterpolateGUI(ChallengeText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);
			SelrolinGUIInterpolation.InterpolateGUI(ChallengeCheckbox, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);

		}
		
		/**
		 * Reload Level
		 */
		if (deltaTime > 2.6F && !reloadShown) {
		
			reloadShown = true;
			
			// The buttons grow from zero with an elastic ease, 0.15 s apart.
			SelrolinGUIInterpolation.InterpolateGUI(ReloadLevel, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 1.5F);
		
		}
		
		/**
		 * Main Menu
		 */
		if (deltaTime > 2.75F && !mainMenuShown) {
		
			mainMenuShown = true;
			
			SelrolinGUIInterpolation.InterpolateGUI(MainMenu, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 1.5F);
		
		}
		
		/**
		 * Continue
		 */
		if (deltaTime > 2.9F && !continueShown) {
		
			continueShown = true;
			
			SelrolinGUIInterpolation.InterpolateGUI(Continue, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 1.5F);
			
		}
		
		/**
		 * Level 1 Complete
		 */
		if (deltaTime > 1.3F && !escapeCheckShown) {
		
			// The escape check mark always appears, because finishing the level is what opened
			// this screen.
			escapeCheckShown = true;
			
			SelrolinGUIInterpolation.InterpolateGUI(EscapeCheckboxVal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 1.0F);
		
		}
		
		/**
		 * Level 2 Complete
		 */
		if (deltaTime > 1.5F && !crystalCheckShown) {
		
			crystalCheckShown = true;
			
			// The crystal mark appears only for a found hidden item, the same flag that added a
			// star in Setup.
			if (CritterEscape.FoundHiddenItem) {
			
				SelrolinGUIInterpolation.InterpolateGUI(CrystalCheckboxVal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 1.0F);
			
			}
		
		}
		
		/**
		 * Level 3 Complete
		 */
		if (deltaTime > 1.7F && !challengeCheckShown) {
		
			challengeCheckShown = true;
			
			if (CritterEscape.GotAchievement) {
			
				SelrolinGUIInterpolation.InterpolateGUI(ChallengeCheckboxVal, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 1.0F);
			
			}
		
		}
		
		/**
		 * Phrase
		 */
		if (deltaTime > 1.8F && !phraseShown) {
			
			phraseShown = true;
			
			// The phrase drops from ten times its size to normal in 0.2 s.
			SelrolinGUIInterpolation.InterpolateGUI(Phrase, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(10.0F, 0.0F, 0.0F), new Vector3(1.0F, 0.0F, 0.0F), 0.2F);
			
			// When CurrentLevel equals 108, two PlayerPrefs flags are set once each, and the event
			// is tracked only while its flag is still 0.
			if (CritterEscape.CurrentLevel == 108)
			{
				Debug.Log("Setting Achievement for completing chapter 3");
				if(PlayerPrefs.GetInt("FLE_completeCommand3") == 0)
				{
					PlayerPrefs.SetInt("FLE_completeCommand3", 1);
					CritterEscape.TrackEvent("FLE_completeCommand3");
				}
				
				
				// This flag is set once and never cleared in this code, so later visits leave it
				// as it is.
				if (PlayerPrefs.GetInt("AC4") == 0)
				{
					PlayerPrefs.SetInt("AC4", 1);
				}
			}
		}
		
		// Input opens only at 3.0 s, after the last button has started growing, so a button cannot
		// be hit before it is visible.
		if (deltaTime > 3.0F && !clicksUnlocked) {
			
			clicksUnlocked = true;
			isReadyToReceiveClicks = true;
		}
	}
	
}
