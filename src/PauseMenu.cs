/*
 * Builds and runs the pause overlay shown over a level. Setup clears all sprite layers, loads
 * per-language atlas materials and creates every sprite and text label on one new layer, hidden or
 * at zero scale, then calls Redraw to place them by screen size and AspectMod. After the component
 * wakes, CoroutineUpdate runs once per frame end: it either performs a requested scene change or
 * polls input and starts the staged fade-in. Clicks become press/release pairs tested against
 * buttons, and a confirmed power-up purchase runs a coroutine that sets the shared static
 * DidPurchase flags and refreshes the buttons. Close removes the layers and adds the time spent
 * paused to the level's paused total. Most state is static, so Setup must run before Redraw, the
 * click handlers or the coroutines touch any sprite.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Materials loaded in Setup from a per-language resource path; every sprite below is created
    /// against one of these two, so a sprite's texture rect must come from the matching atlas.
    /// </summary>
    public static Material	HUDAtlas;
    public static Material	CustomizationAtlas;
    
    /// <summary>
    /// Frame pieces of the backdrop. BGCenter covers the whole screen and fades up to 0.7 alpha in
    /// Setup; the top, bottom and stretch pieces start just off-screen and are slid in by the first
    /// intro step.
    /// </summary>
    public static Sprite BGCenter = null;
    public static Sprite BGTop;
    public static Sprite BGBottom;
    public static Sprite BGTopStretch;
    public static Sprite BGBottomStretch;

	/// <summary>
	/// Star drawn at the left of the title row; Setup gives it a texture only outside chapter index
	/// 0, and it pops in from scale 0 during intro step 5.
	/// </summary>
	public static Sprite CStarLeft;
	public static Sprite CStarRight;
    
 	/// <summary>
 	/// Top-row buttons, created at scale 0 and grown by elastic animations during the intro. Unmute
 	/// sits over Mute and is made visible (alpha 1) only while the game is muted.
 	/// </summary>
 	public static Sprite ReloadLevel;
	public static Sprite Mute;
	public static Sprite Unmute;
	public static Sprite MainMenu;
	public static Sprite Info;
    public static Sprite MobageCommunityButton;
    public static Sprite MobaCoinText;
    
    /// <summary>
    /// Created fully transparent; faded in at intro step 3.
    /// </summary>
    public static Sprite TapToUnpause;
    
    /// <summary>
    /// Each power-up has a background button, an icon and a cost label. UpdatePurchaseButtons swaps
    /// these textures between available, bought and unaffordable looks, and DoClick later reads the
    /// button texture back to decide whether a purchase may start.
    /// </summary>
    public static Sprite Lightning_Button;
    public static Sprite Lightning_Image;
    
    public static Sprite Ghost_Button;
    public static Sprite Ghost_Image;
    
    public static Sprite Beaker_Button;
    public static Sprite Beaker_Image;
    
    public static Sprite WelkHat_Button;
    public static Sprite WelkHat_Image;
    
    /// <summary>
    /// Panel behind the currency counter at the bottom centre; clicking it opens the buy-more
    /// dialogue in its "need more" wording.
    /// </summary>
    public static Sprite LuminContainer;
    
    /// <summary>
    /// Cost labels display "p" followed by the item's cost; their alpha is 1 while the item can
    /// still be bought and 0 once bought.
    /// </summary>
    public static TextLabel Lightning_Cost;
    public static TextLabel Ghost_Cost;
    public static TextLabel Beaker_Cost;
    public static TextLabel WelkHat_Cost;
    /// <summary>
    /// Shows "p" followed by CritterEscape.PlayerCrystals; its text and position are refreshed
    /// together by UpdateCurrencyCounter because the width changes with the digit count.
    /// </summary>
    public static TextLabel CurrencyCounter;
    
    /// <summary>
    /// Chapter and level number beside the title, such as "3 - 2", or empty for chapter index 6.
    /// </summary>
    public static TextLabel LevelText;
    
    /// <summary>
    /// Shared dialogue parts: PP_TCB is the picture, PP_BuyButton the confirm or buy-more button,
    /// PP_CancelButton the cancel button. Both the buy-more dialogue and the pickup confirmation
    /// reuse them, swapping textures and positions each time.
    /// </summary>
    public static Sprite PP_TCB;
    public static Sprite PP_BuyButton;
    public static Sprite PP_CancelButton;
    
    /// <summary>
    /// Nine-slice backing for both dialogues, sized 550 by 280 base units and scaled by AspectMod.
    /// </summary>
    public static GUIPanel PurchasePanel;
    
    /// <summary>
    /// Static so they keep their values across separate openings of the menu. Once set, that item's
    /// button shows the selected look, its cost label is hidden and clicks on it do nothing;
    /// ResetPurchases clears all four.
    /// </summary>
    public static bool DidPurchaseRampage = false;
    public static bool DidPurchaseFlash = false;
    public static bool DidPurchaseGhost = false;
    public static bool DidPurchaseWelkHat = false;
    
    /// <summary>
    /// Loading overlay sprites, created lazily on mLoadingLayer. LoadingBG also serves as the dark
    /// backdrop behind alerts raised through ShowPurchaseDialogue.
    /// </summary>
    public static Sprite Loading;
    public static Sprite LoadingBG;
    /// <summary>
    /// Full-screen fader raised to 0.85 alpha behind either dialogue and dropped to 0 by
    /// DisablePurchaseDialogue.
    /// </summary>
    public static Sprite Dimmer;
    
    public static Sprite CustomizationButton;
    public static Sprite CustomizationIcon;
    public static Sprite CustomizationText;
    
    /// <summary>
    /// Title, description and challenge text sprites are faded in together at intro step 3; which
    /// texture each shows depends on the chapter and the level's challenge.
    /// </summary>
    public static Sprite TitleText;
    public static Sprite DescriptionText;
    public static Sprite ChallengeText;
    /// <summary>
    /// Dialogue text swapped between "out of crystals", "need more crystals" and "use this crystal"
    /// depending on which dialogue is opened.
    /// </summary>
    public static Sprite PurchaseDialogue;
    
    /// <summary>
    /// While ShowingErrorPanel is true the next click release only dismisses the alert and reaches
    /// no button. While IsMakingPurchase is true DoUpdate skips DoClick altogether.
    /// </summary>
    public static bool ShowingErrorPanel = false;
    public static bool IsMakingPurchase = false;
    
    /// <summary>
    /// Press and release points in top-left-origin screen coordinates. A button fires only when
    /// both points fall inside it, so pressing on a button and dragging off cancels the click. The
    /// two bools give the press and release edges of the left mouse button.
    /// </summary>
    protected Vector2 mouseDown;
    protected Vector2 mouseUp;
    protected bool mouseDownLastFrame = false;
    protected bool mouseDownThisFrame = false;

    /// <summary>
    /// Each flag marks that one stage of HandleIntroAnimations has started, so each stage's
    /// animations are launched once even though the method runs every frame.
    /// </summary>
    protected bool introStep1 = false;
    protected bool introStep2 = false;
    protected bool introStep3 = false;
    protected bool introStep4 = false;
    protected bool introStep5 = false;
    protected bool introStep6 = false;
    protected bool introStep7 = false;
    protected bool introStep8 = false;
    protected bool introStep9 = false;
    protected bool introStep10 = false;

    /// <summary>
    /// Set by the reload and main-menu buttons. CoroutineUpdate checks them before any input
    /// handling, so once one is set no further clicks are processed.
    /// </summary>
    protected bool isLoadingMain = false;
    protected bool isLoadingLevel = false;
    
    /// <summary>
    /// Assigned in Start to whichever component instance started last.
    /// </summary>
    public static PauseMenu		PauseMenuInstance;
    
    /// <summary>
    /// Top-row hit areas in base-resolution pixels with a top-left origin; DoClick scales them to
    /// the current screen before testing.
    /// </summary>
    public static Rect			ReloadLevelHitArea;
    public static Rect			MuteHitArea;
    public static Rect			MainMenuHitArea;
    public static Rect			InfoHitArea;
    
    /// <summary>
    /// isConfirmingPurchase is true while the buy-more dialogue is open. isConfirmingPickupPurchase
    /// is "no" when no confirmation is open, "pending" while a purchase coroutine runs, and
    /// otherwise the item key: "flash", "ghost", "rampage", "mighty muck" or "welk uniform".
    /// </summary>
    protected bool isConfirmingPurchase = false;
    protected string isConfirmingPickupPurchase = "no";
    /// <summary>
    /// Zero means the intro clock has not started; HandleIntroAnimations records the real time on
    /// its first call.
    /// </summary>
    protected float startTime = 0.0f;
    /// <summary>
    /// Layer index created by Setup; later sprites such as the loading overlay and alert backdrop
    /// are pushed onto it so they are removed with the rest when the layers are cleared.
    /// </summary>
    public static int mLoadingLayer;
    /// <summary>
    /// When true, neither a click release nor the alert callbacks dismiss the alert backdrop.
    /// </summary>
    public static bool CannotSkipDialogue=false;

    /// <summary>
    /// Must run before any other member here uses a sprite. It clears every sprite layer first, so
    /// anything drawn before the call is discarded, then returns the index of the single layer it
    /// fills. It also reads the current zone, chapter and adjusted level index, so those must be
    /// valid when it runs.
    /// </summary>
    public static int Setup()
    {
        SpriteCollection.RemoveLayers();
        // For a CurrentLanguage value of "en" the path is "GUI/Materials/en/mHUDAtlas_en". If the
        // asset is missing or not a Material, the "as" cast leaves the field null.
        HUDAtlas = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
        CustomizationAtlas = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mCustomizationAtlas_"+CritterEscape.CurrentLanguage) as Material;
        
        // Every sprite and label created below goes onto this one layer, and the index is kept for
        // the loading overlay.
        int layer = SpriteCollection.AddLayer();
        mLoadingLayer = layer;
        
        // Reset here so a dialogue or purchase left open by a previous opening cannot block clicks
        // this time.
        ShowingErrorPanel = false;
        IsMakingPurchase = false;
        
        // Cleared because RemoveLayers discarded the layer these lived on; SetupLoadingScreen and
        // ShowPurchaseDialogue create new ones on demand.
        LoadingBG = null;
        Loading = null;
        
        // The centre and both stretch pieces use the same frame-centre texture; the stretch pieces
        // fill the strip between the frame edges and the screen edges while the frame slides in.
        BGCenter = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, BGCenter);
        BGCenter.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_FrameCenter);
        
        BGBottomStretch = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, BGBottomStretch);
        BGBottomStretch.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_FrameCenter);
        
        BGTopStretch = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, BGTopStretch);
        BGTopStretch.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_FrameCenter);
        
        BGBottom = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, BGBottom);
        BGBottom.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_FrameBottom);
        
        BGTop = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, BGTop);
        BGTop.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_FrameTop);
        
        // The level entry is read through GetAdjustedIndex, and the same index plus one is shown
        // as the level number below.
        ChapterData chapterData = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];
        int levelIndex = CritterEscape.GetAdjustedIndex();
        LevelData levelData = chapterData.Levels[levelIndex];
        
        TitleText = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, TitleText);
        DescriptionText = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, DescriptionText);
        ChallengeText = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, ChallengeText);
        
        // Level number label in the yellow numeral glyph set, on the same layer as the sprites.
        LevelText = new TextLabel(layer, HUDAtlas, GUIAtlas.HUDAtlas_NUMBERS_Yellow);

        // The challenge value is turned into a lowercase key; for example a Sneaky challenge
        // becomes "sneaky" and selects the Sneaky title. A key that GetRectForText does not know
        // yields an empty rect.
        TitleText.TexturePosition = new Rect(GetRectForText(levelData.Challenge.ToString().ToLower()));
        // Chapter index is compared as a string. Index 5 shows "B - n" with no description
        // (levelIndex 2 gives "B - 3"); index 6 shows no number and a fixed butterflies
        // description; index 0 uses the prologue level counter; any other index, e.g. 3 with
        // levelIndex 0, shows "3 - 1" and the challenge key plus "Desc" as the description.
        if (chapterData.Index.ToString() == "5")
        {
            LevelText.SetText("B - " + (levelIndex+1));
        }
        else if (chapterData.Index.ToString() == "6")
        {
            LevelText.SetText(string.Empty);
            DescriptionText.TexturePosition = new Rect(GetRectForText("butterfliesDesc"));
        }
        else if (chapterData.Index.ToString() == "0")
        {
            LevelText.SetText("T - " + CritterEscape.CurrentPrologueLevel);
        }
        else
        {
            LevelText.SetText(chapterData.Index +" - "+ (levelIndex+1));
            DescriptionText.TexturePosition = new Rect(GetRectForText(levelData.Challenge.ToString().ToLower()+"Desc"));
        }
        
        // All title-row text starts invisible and is faded in at intro step 3.
        TitleText.Alpha = 0.0f;
        DescriptionText.Alpha = 0.0f;
        ChallengeText.Alpha = 0.0f;
        LevelText.SetAlpha(0.0f);
        
		CStarLeft = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, CStarLeft);
        
        // In the prologue chapter the star keeps no texture, so nothing is drawn for it.
        if (chapterData.Index.ToString() != "0")
            CStarLeft.TexturePosition = CritterEscape.ChallengeStarTexture;
        
		// Scale 0 lets the elastic animation in intro step 5 grow the star from nothing.
		CStarLeft.Scale = 0.0f;
		
		// Each top-row button starts at scale 0 and is popped in by an elastic scale animation at
		// its own intro step.
		ReloadLevel = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, ReloadLevel);
		ReloadLevel.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_StartOverButton);
		ReloadLevel.Scale = 0.0f;
		
		Mute = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, Mute);
		Mute.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_MuteButton);
		Mute.Scale = 0.0f;

		Unmute = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, Unmute);
		Unmute.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_UnmuteIcon);
		Unmute.Scale = 0.0f;

		MainMenu = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, MainMenu);
		MainMenu.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_MenuButton);
		MainMenu.Scale = 0.0f;
		
		Info = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, Info);
		Info.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_HelpButton);
		Info.Scale = 0.0f;
		
		// Four 159 by 175 areas along the top in base pixels: reload at x 0, mute at 160, main
		// menu at 640, info at 800. They are fixed rects, separate from the button sprites' drawn
		// positions.
		ReloadLevelHitArea = new Rect(0, 0, 159, 175);
		MuteHitArea = new Rect(160, 0, 159, 175);
		MainMenuHitArea = new Rect(640, 0, 159, 175);
		InfoHitArea = new Rect(800, 0, 159, 175);
		
        // Fades in at intro step 3; it has no click handler of its own, since any release outside
        // the buttons resumes the game.
        TapToUnpause = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, TapToUnpause);
        TapToUnpause.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_UnpauseButton);
        TapToUnpause.Alpha = 0.0f;
        
        // The customization group is drawn from the customization atlas and starts transparent;
        // clicking the background opens the customization menu.
        CustomizationButton = new Sprite(CustomizationAtlas);
        SpriteCollection.PushBack(layer, CustomizationButton);
        CustomizationButton.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_CustomizeBG);
        CustomizationButton.Alpha = 0.0f;
        
        // The Pirate and Goggles illustrations live in the HUD atlas (see
        // UpdateCustomizationIcon), so the icon sprite must be built on that material for those
        // hats; other hats use the customization atlas.
        if (CritterEscape.ActiveHat == "Pirate" || CritterEscape.ActiveHat == "Goggles")
        {
            CustomizationIcon = new Sprite(HUDAtlas);
        }
        else
        {
            CustomizationIcon = new Sprite(CustomizationAtlas);
        }
        
        SpriteCollection.PushBack(layer, CustomizationIcon);
        // Placeholder texture only; UpdateCustomizationIcon replaces it before Redraw sizes the
        // icon.
        CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HelmetIllus);
        CustomizationIcon.Alpha = 0.0f;
        CustomizationText = new Sprite(CustomizationAtlas);
        SpriteCollection.PushBack(layer, CustomizationText);
        CustomizationText.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_TEXT_SmallCustomize);
        CustomizationText.Alpha = 0.0f;
        
        // Power-up sprites start with dimmed textures and zero alpha; UpdatePurchaseButtons sets
        // the real look after Redraw, and the intro fades them in one item at a time.
        Lightning_Button = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Lightning_Button);
        Lightning_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
        Lightning_Button.Alpha = 0.0f;
        
        Lightning_Image = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Lightning_Image);
        Lightning_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBoltDimmed);
        Lightning_Image.Alpha = 0.0f;
        
        Lightning_Cost = new TextLabel(layer, HUDAtlas, GUIAtlas.HUDAtlas_NUMBERS_WhiteSmall);
        
        Ghost_Button = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Ghost_Button);
        Ghost_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
        Ghost_Button.Alpha = 0.0f;
        
        Ghost_Image = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Ghost_Image);
        Ghost_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Ghost);
        Ghost_Image.Alpha = 0.0f;
        
        Ghost_Cost = new TextLabel(layer, HUDAtlas, GUIAtlas.HUDAtlas_NUMBERS_WhiteSmall);
        
        Beaker_Button = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Beaker_Button);
        Beaker_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
        Beaker_Button.Alpha = 0.0f;
        
        Beaker_Image = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Beaker_Image);
        Beaker_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_RampageDimmed);
        Beaker_Image.Alpha = 0.0f;
        
        Beaker_Cost = new TextLabel(layer, HUDAtlas, GUIAtlas.HUDAtlas_NUMBERS_WhiteSmall);
        
        WelkHat_Button = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, WelkHat_Button);
        WelkHat_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
        WelkHat_Button.Alpha = 0.0f;
        
        WelkHat_Image = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, WelkHat_Image);
        WelkHat_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHatDimmed);
        WelkHat_Image.Alpha = 0.0f;
        
        WelkHat_Cost = new TextLabel(layer, HUDAtlas, GUIAtlas.HUDAtlas_NUMBERS_WhiteSmall);
        
        // Panel behind the currency counter; Redraw parks it low on the screen and intro step 7
        // slides it up.
        LuminContainer = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, LuminContainer);
        LuminContainer.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PowerupBGPanel);
        
        // Counter text is "p" followed by the crystal count, for example 120 crystals gives
        // "p120", and stays hidden until the last intro step.
        CurrencyCounter = new TextLabel(layer, HUDAtlas, GUIAtlas.HUDAtlas_NUMBERS_WhiteSmall);
        
        CurrencyCounter.SetText("p" + CritterEscape.PlayerCrystals);
        CurrencyCounter.SetAlpha(0.0f);
        
        // Full-screen fader kept transparent until a dialogue opens.
        Dimmer = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, Dimmer);
        Dimmer.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Fader);
        Dimmer.Alpha = 0.0f;
        
        // Shared dialogue backing, 550 by 280 base units scaled by AspectMod, starting
        // transparent.
        PurchasePanel = new GUIPanel(layer, HUDAtlas, GUIAtlas.HUDAtlas_9SLICE_Standard);
        PurchasePanel.SetSize(new Vector2(550.0f * GUIAtlas.AspectMod.x, 280.0f * GUIAtlas.AspectMod.y));
        PurchasePanel.SetAlpha(0.0f);
        
        // Dialogue picture and buttons are hidden by alpha or scale 0 until
        // DisplayPurchaseDialogue or DisplayPickupConfirmationDialogue shows them.
        PP_TCB = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, PP_TCB);
        PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_OutofMoneyCritter);
        PP_TCB.Alpha = 0.0f;
        
        PP_BuyButton = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, PP_BuyButton);
        PP_BuyButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_BuyMoreNowButton);
        PP_BuyButton.Scale = 0.0f;
        
        PP_CancelButton = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, PP_CancelButton);
        PP_CancelButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CancelPurchaseButton);
        PP_CancelButton.Scale = 0.0f;
        
        // Dialogue text sprite; its texture is reset each time a dialogue opens.
        PurchaseDialogue = new Sprite(HUDAtlas);
        SpriteCollection.PushBack(layer, PurchaseDialogue);
        PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals);
        PurchaseDialogue.Alpha = 0.0f;
        
        // Cost text is set before Redraw because Redraw centres each label using its TotalWidth.
        Beaker_Cost.SetText("p" + CritterEscape.BeakerPurchaseCost);
        Lightning_Cost.SetText("p" + CritterEscape.LightningPurchaseCost);
        Ghost_Cost.SetText("p" + CritterEscape.GhostPurchaseCost);
        WelkHat_Cost.SetText("p" + CritterEscape.MightyMuckPurchaseCost);
        
        // Initialize pause time in seconds
        CritterEscape.TimePauseStarted = Time.time;

        // Fade out the music
        if (!CritterEscape.IsMuted)
            AudioListener.volume = 0.4f;
        
        // The icon texture must be final before Redraw, which sizes the icon from its texture
        // rect. UpdatePurchaseButtons then sets cost alpha to 1 for items not yet bought, so the
        // next lines hide all costs again until the intro fades them in.
        UpdateCustomizationIcon();

        Redraw(Screen.width, Screen.height);
        UpdatePurchaseButtons();
        
        // Costs stay hidden here; intro steps 6 to 9 fade in only those of items not yet bought.
        WelkHat_Cost.SetAlpha(0.0f);
        Beaker_Cost.SetAlpha(0.0f);
        Ghost_Cost.SetAlpha(0.0f);
        Lightning_Cost.SetAlpha(0.0f);

        // Fades the full-screen centre panel from alpha 0 to 0.7 over 0.2 s; the helper carries a
        // single value in the x component of its from and to vectors.
        SelrolinGUIInterpolation.InterpolateGUI(BGCenter, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(0.7f, 0, 0), 0.2f);
        
        return layer;
    }
    
    /// <summary>
    /// Positions every sprite from the given screen size; offsets are in base units multiplied by
    /// AspectMod. It sets positions only, and sizes come from each sprite's current texture rect,
    /// so textures must be chosen before calling it.
    /// </summary>
    public static void Redraw(int screenWidth, int screenHeight)
    {
  
        float screenW = screenWidth;
        float screenH = screenHeight;
        float midX = screenW * 0.5f;
        float midY = screenH * 0.5f;
        float aspectX = GUIAtlas.AspectMod.x;
        float aspectY = GUIAtlas.AspectMod.y;
        
        // Dimmer and centre panel cover the whole screen.
        Dimmer.ScreenPosition = new Rect(0, 0, screenW, screenH);

        // The frame pieces start outside the screen: BGTop's y is minus its own height, so its
        // bottom edge meets the top of the screen, and BGTop stretches a further 97 units above
        // that. BGBottom starts at the bottom edge. Intro step 1 moves each by a matching distance
        // to bring them on-screen.
        BGTopStretch.ScreenPosition = new Rect(0, (97.0f + GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height) * -aspectY, screenW, 99.0f * aspectY);
        BGBottomStretch.ScreenPosition = new Rect(0, screenH + (GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height * aspectY), screenW, 74.0f * aspectY);
        
        BGTop.ScreenPosition = new Rect(0, (GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height * -aspectY), screenW, GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height * aspectY);
        BGBottom.ScreenPosition = new Rect(0, screenH, screenW, GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height * aspectY);
        BGCenter.ScreenPosition = new Rect(0, 0, screenW, screenH);
        
        // Description is centred horizontally and sits 70 base units above the middle.
        DescriptionText.ScreenPosition = new Rect(midX - (DescriptionText.TexturePosition.width * 0.5f * aspectX), midY - (70.0f * aspectY), DescriptionText.TexturePosition.width * aspectX, DescriptionText.TexturePosition.height * aspectY);
        
		// Star, level number and title are laid out left to right with 20-unit gaps and centred as
		// one group; totalWidth is half of their combined width plus 40. Example with aspect 1,
		// midX 480, star 40, level 60, title 200: totalWidth 170, star at x 310, level at 370,
		// title at 450, ending at 650.
		float titleWidth = TitleText.TexturePosition.width;

        float levelWidth = LevelText.TotalWidth;

		float chTexWidth = CStarLeft.TexturePosition.width;
		
		float totalWidth = (titleWidth + levelWidth + chTexWidth + 40) * 0.5f;

		// All three title-row items are vertically centred 120 base units above the screen middle.
		CStarLeft.ScreenPosition  = new Rect(midX - (totalWidth * aspectX), midY - ((CStarLeft.TexturePosition.height * 0.5f) + 120.0f) * aspectY, chTexWidth * aspectX, CStarLeft.TexturePosition.height * aspectY);

        LevelText.SetPosition(new Rect(midX - ((totalWidth- (chTexWidth+20))*aspectX), midY - ((LevelText.TotalHeight * 0.5f) + 120.0f) * aspectY, levelWidth * aspectX, LevelText.TotalHeight * aspectY));
        
        // In chapter index 6 the level label is empty, so the title is centred on its own instead
        // of following the star and number.
        if(CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter].Index.ToString()=="6")
            TitleText.ScreenPosition  = new Rect(midX - (titleWidth * 0.5f * aspectX), midY - ((TitleText.TexturePosition.height * 0.5f) + 120.0f) * aspectY, titleWidth * aspectX, TitleText.TexturePosition.height * aspectY);
        else
            TitleText.ScreenPosition  = new Rect(midX - ((totalWidth-(chTexWidth+40+levelWidth)) * aspectX), midY - ((TitleText.TexturePosition.height * 0.5f) + 120.0f) * aspectY, titleWidth * aspectX, TitleText.TexturePosition.height * aspectY);

        // Top-row buttons sit at fixed base-unit offsets from the left and right edges.
        ReloadLevel.ScreenPosition = new Rect(40 * aspectX, 60 * aspectY, ReloadLevel.TexturePosition.width * aspectX, ReloadLevel.TexturePosition.height * aspectY);
        Mute.ScreenPosition = new Rect(180 * aspectX, 55 * aspectY, Mute.TexturePosition.width * aspectX, Mute.TexturePosition.height * aspectY);
        // Unmute is offset a little from Mute so it overlays it as the muted indicator.
        Unmute.ScreenPosition = new Rect(195 * aspectX, (70) * aspectY, Unmute.TexturePosition.width * aspectX, Unmute.TexturePosition.height * aspectY);
        MainMenu.ScreenPosition = new Rect(screenW - 280 * aspectX, 55 * aspectY, MainMenu.TexturePosition.width * aspectX, MainMenu.TexturePosition.height * aspectY);
        Info.ScreenPosition = new Rect(screenW - 140 * aspectX, (60) * aspectY, Info.TexturePosition.width * aspectX, Info.TexturePosition.height * aspectY);
        
        // Centred horizontally, with its centre 90 base units below the top edge.
        TapToUnpause.ScreenPosition = new Rect(midX - (TapToUnpause.TexturePosition.width * aspectX * 0.5f), ((TapToUnpause.TexturePosition.height * -0.5f) + 90) * aspectY, TapToUnpause.TexturePosition.width * aspectX, TapToUnpause.TexturePosition.height * aspectY);
        
        // Background, icon and label of the customization button are centred below the middle, at
        // 115, 125 and 205 base units down respectively.
        CustomizationButton.ScreenPosition = new Rect( midX - (CustomizationButton.TexturePosition.width * 0.5f * aspectX), midY - (((CustomizationButton.TexturePosition.height * 0.5f) - 115) * aspectY), CustomizationButton.TexturePosition.width * aspectX, CustomizationButton.TexturePosition.height * aspectY);
        CustomizationIcon.ScreenPosition = new Rect( midX - (CustomizationIcon.TexturePosition.width * 0.5f * aspectX), midY - (((CustomizationIcon.TexturePosition.height * 0.5f) - 125) * aspectY), CustomizationIcon.TexturePosition.width * aspectX, CustomizationIcon.TexturePosition.height * aspectY);
        CustomizationText.ScreenPosition = new Rect( midX - (CustomizationText.TexturePosition.width * 0.5f * aspectX), midY - (((CustomizationText.TexturePosition.height * 0.5f) - 205) * aspectY), CustomizationText.TexturePosition.width * aspectX, CustomizationText.TexturePosition.height * aspectY);
        
        // Power-up buttons sit along the bottom: lightning and ghost centred 110 and 280 base
        // units from the left, welk hat and beaker 110 and 280 from the right. Icons below are
        // centred on nearly the same points with small per-item nudges.
        Lightning_Button.ScreenPosition = new Rect((110.0f - (Lightning_Button.TexturePosition.width * 0.5f)) * aspectX, screenH - (100.0f + Lightning_Button.TexturePosition.height * 0.5f) * aspectY, Lightning_Button.TexturePosition.width * aspectX, Lightning_Button.TexturePosition.height * aspectY);
        Ghost_Button.ScreenPosition = new Rect((280.0f - (Ghost_Button.TexturePosition.width * 0.5f)) * aspectX, screenH - (94.0f + Ghost_Button.TexturePosition.height * 0.5f) * aspectY, Ghost_Button.TexturePosition.width * aspectX, Ghost_Button.TexturePosition.height * aspectY);
        WelkHat_Button.ScreenPosition = new Rect(screenW - 110.0f * aspectX - WelkHat_Button.TexturePosition.width * 0.5f * aspectX, screenH - (100 + WelkHat_Button.TexturePosition.height * 0.5f) * aspectY, WelkHat_Button.TexturePosition.width * aspectX, WelkHat_Button.TexturePosition.height * aspectY);
        Beaker_Button.ScreenPosition = new Rect(screenW - 280.0f * aspectX - Beaker_Button.TexturePosition.width * 0.5f * aspectX, screenH - (94 + Beaker_Button.TexturePosition.height * 0.5f) * aspectY, Beaker_Button.TexturePosition.width * aspectX, Beaker_Button.TexturePosition.height * aspectY);
        
        Lightning_Image.ScreenPosition = new Rect((110 - (Lightning_Image.TexturePosition.width * 0.5f)) * aspectX, screenH - (100 + Lightning_Image.TexturePosition.height * 0.5f) * aspectY, Lightning_Image.TexturePosition.width * aspectX, Lightning_Image.TexturePosition.height * aspectY);
        Ghost_Image.ScreenPosition = new Rect((280 - (Ghost_Image.TexturePosition.width * 0.5f)) * aspectX, screenH - (97 + Ghost_Image.TexturePosition.height * 0.5f) * aspectY, Ghost_Image.TexturePosition.width * aspectX, Ghost_Image.TexturePosition.height * aspectY);
        WelkHat_Image.ScreenPosition = new Rect(screenW - 102 * aspectX - WelkHat_Image.TexturePosition.width * 0.5f * aspectX, screenH - (105 + WelkHat_Image.TexturePosition.height * 0.5f) * aspectY, WelkHat_Image.TexturePosition.width * aspectX, WelkHat_Image.TexturePosition.height * aspectY);
        Beaker_Image.ScreenPosition = new Rect(screenW - 280 * aspectX - Beaker_Image.TexturePosition.width * 0.5f * aspectX, screenH - (98 + Beaker_Image.TexturePosition.height * 0.5f) * aspectY, Beaker_Image.TexturePosition.width * aspectX, Beaker_Image.TexturePosition.height * aspectY);
        
        // Cost labels are centred under their buttons, about 30 to 34 base units above the bottom
        // edge, using each label's TotalWidth.
        Lightning_Cost.SetPosition(new Rect((100 - (Lightning_Cost.TotalWidth * 0.5f)) * aspectX, screenH - (34 + Lightning_Cost.TotalHeight * 0.5f) * aspectY, 0, 0));
        Ghost_Cost.SetPosition(new Rect((270 - (Ghost_Cost.TotalWidth * 0.5f)) * aspectX, screenH - (30 + Ghost_Cost.TotalHeight * 0.5f) * aspectY, 0, 0));
        WelkHat_Cost.SetPosition(new Rect(screenW - 120.0f * aspectX - WelkHat_Cost.TotalWidth * 0.5f * aspectX, screenH - (34 + WelkHat_Cost.TotalHeight * 0.5f) * aspectY, 0, 0));
        Beaker_Cost.SetPosition(new Rect(screenW - 290.0f * aspectX - Beaker_Cost.TotalWidth * 0.5f * aspectX, screenH - (30 + Beaker_Cost.TotalHeight * 0.5f) * aspectY, 0, 0));
        
        // Same formula as in UpdateCurrencyCounter; the two must stay in step or the counter jumps
        // when its text changes.
        CurrencyCounter.SetPosition(new Rect((Screen.width * 0.5f) - ((CurrencyCounter.TotalWidth * 0.5f) - 2.0f) * GUIAtlas.AspectMod.x, Screen.height - (38.0f + (CurrencyCounter.TotalHeight * 0.5f))* GUIAtlas.AspectMod.y, 0, 0));
        
        // Container starts partly below the bottom edge; intro step 7 raises it by 84 base units.
        LuminContainer.ScreenPosition = new Rect(midX - LuminContainer.TexturePosition.width * 0.5f * (aspectX), screenH - ((LuminContainer.TexturePosition.height * 0.5f) - 42.0f) * (aspectY), LuminContainer.TexturePosition.width * (aspectX), LuminContainer.TexturePosition.height * (aspectY));
        
        // Dialogue backing centred 5 base units above the middle of the screen.
        PurchasePanel.SetPosition(new Vector2(midX, midY-5.0f*aspectY));
        PP_TCB.ScreenPosition = new Rect( midX - (PP_TCB.TexturePosition.width * 0.5f * aspectX), midY - ((PP_TCB.TexturePosition.width * 0.5f) + 132.0f) * aspectY, PP_TCB.TexturePosition.width * aspectX, PP_TCB.TexturePosition.height * aspectY);
        PP_BuyButton.ScreenPosition = new Rect( midX - (PP_BuyButton.TexturePosition.width * 0.5f * aspectX), midY - ((PP_BuyButton.TexturePosition.width * 0.5f) - 140.0f) * aspectY, PP_BuyButton.TexturePosition.width * aspectX, PP_BuyButton.TexturePosition.height * aspectY);
        // Re-syncs the Unmute overlay with the mute state on every redraw.
        if (CritterEscape.IsMuted)
        {
            Unmute.Alpha = 1;
        }
        else
        {
            Unmute.Alpha = 0;
        }
    }
    
    /// <summary>
    /// Clears all four purchase flags so every power-up can be bought again and its button returns
    /// to the available or dimmed look on the next UpdatePurchaseButtons.
    /// </summary>
    public static void ResetPurchases()
    {
        DidPurchaseFlash = false;
        DidPurchaseRampage = false;
        DidPurchaseGhost = false;
        DidPurchaseWelkHat = false;
    }
    
    /// <summary>
    /// Maps CritterEscape.ActiveHat to its illustration; an unknown or empty value falls back to
    /// the helmet. Pirate and Goggles come from the HUD atlas, matching the material Setup picks
    /// for the icon, so a new hat must be handled both here and there.
    /// </summary>
    public static void UpdateCustomizationIcon()
    {
        switch (CritterEscape.ActiveHat)
        {
            case "Clown":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_JesterIllus);
                break;
            case "Cowboy":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_CowboyIllus);
                break;
            case "Fire":
                    CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_FiremanIllus);
                break;
            case "Fruit":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_FruitBasketIllus);
                break;
            case "Hazmat":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HazmatIllus);
                break;
            case "Headphones":
                    CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_McCritterIllus);
                break;
            case "Kilowatt":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_KilowattIllus);
                break;
            case "Nerd":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ScientistIllus);
                break;
            case "Ninja":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_NinjaIllus);
                break;
            case "Tophat":
                    CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_TopHatIllus);
                break;
            case "Viking":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_VikingHelmetIllus);
                break;
            case "Winged":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HermesIllus);
                break;
            case "Ninjette":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_NinjetteIllus);
                break;
            case "Brutus":
                    CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_BrutusIllus);
                break;
            case "Santa":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_SantaIllus);
                break;
            case "Pirate":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PirateIllus);
                break;
            case "Goggles":
                CustomizationIcon.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GogglesIllus);
                break;
            default:
		            CustomizationIcon.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HelmetIllus);
                break;
        }
    }
    
    /// <summary>
    /// Gives each item one of three looks. Affordable and not bought: bright background and icon,
    /// cost shown. Bought: selected background, bright icon, cost hidden. Otherwise: dimmed
    /// background, cost shown. With 50 crystals and a cost of 30 the button is bright; with a cost
    /// of 80 it is dimmed. DoClick compares against the bright texture, so only the first look
    /// allows a purchase to start.
    /// </summary>
    public static void UpdatePurchaseButtons()
    {
        if(CritterEscape.PlayerCrystals >= CritterEscape.LightningPurchaseCost && !DidPurchaseFlash)
        {
            Lightning_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG);
            Lightning_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBolt);
            Lightning_Cost.SetAlpha(1.0f);
        }
        else if (DidPurchaseFlash)
        {
            Lightning_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG);
            Lightning_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBolt);
            Lightning_Cost.SetAlpha(0.0f);
        }
        else
        {
            Lightning_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
            Lightning_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBoltDimmed);
            Lightning_Cost.SetAlpha(1.0f);
        }
        
        if(CritterEscape.PlayerCrystals >= CritterEscape.GhostPurchaseCost && !DidPurchaseGhost)
        {
            Ghost_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG);
            Ghost_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Ghost);
            Ghost_Cost.SetAlpha(1.0f);
        }
        else if (DidPurchaseGhost)
        {
            Ghost_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG);
            Ghost_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Ghost);
            Ghost_Cost.SetAlpha(0.0f);
        }
        else
        {
            // Unlike the other items, the ghost keeps its normal icon in the dimmed state.
            Ghost_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
            Ghost_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Ghost);
            Ghost_Cost.SetAlpha(1.0f);
        }

        if(CritterEscape.PlayerCrystals >= CritterEscape.BeakerPurchaseCost && !DidPurchaseRampage)
        {
            Beaker_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG);
            Beaker_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Rampage);
            Beaker_Cost.SetAlpha(1.0f);
        }
        else if (DidPurchaseRampage)
        {
            Beaker_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG);
            Beaker_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Rampage);
            Beaker_Cost.SetAlpha(0.0f);
        }
        else
        {
            Beaker_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
            Beaker_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_RampageDimmed);
            Beaker_Cost.SetAlpha(1.0f);
        }
        
        if (CritterEscape.PlayerCrystals >= CritterEscape.MightyMuckPurchaseCost && !DidPurchaseWelkHat)
        {
            WelkHat_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG);
            WelkHat_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHat);
            WelkHat_Cost.SetAlpha(1.0f);
        }
        else if (DidPurchaseWelkHat)
        {
            WelkHat_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_SelectedPowerupBG);
            WelkHat_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHat);
            WelkHat_Cost.SetAlpha(0.0f);
        }
        else
        {
            WelkHat_Button.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CrystalBGDimmed);
            WelkHat_Image.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHatDimmed);
            WelkHat_Cost.SetAlpha(1.0f);
        }
    }
    
    /// <summary>
    /// Changing the text changes TotalWidth, so the position is recomputed to keep the counter
    /// centred.
    /// </summary>
    public static void UpdateCurrencyCounter()
    {
        CurrencyCounter.SetText("p" + CritterEscape.PlayerCrystals);
        CurrencyCounter.SetPosition(new Rect((Screen.width * 0.5f) - ((CurrencyCounter.TotalWidth * 0.5f) - 2) * GUIAtlas.AspectMod.x, Screen.height - (38 + (CurrencyCounter.TotalHeight * 0.5f))* GUIAtlas.AspectMod.y, 0, 0));
    }

    /// <summary>
    /// Tears down the overlay and undoes the pause side effects. Example: a pause started at 12.0 s
    /// and closed at 20.5 s adds 8.5 s to TimeLevelPaused and logs the same span. Volume returns to
    /// 1 unless muted, undoing the 0.4 set in Setup, and the modal flag is cleared.
    /// </summary>
    public static void Close()
    {
        LoadingBG = null;

        // Removes every sprite layer, not only the pause layer, so nothing from this menu stays
        // drawn.
        SpriteCollection.RemoveLayers();
        
        if(PauseMenuInstance != null)
        {
        }
        
        CritterEscape.TimeLevelPaused += Time.time - CritterEscape.TimePauseStarted;

        CritterEscape.TrackEvent("Time Logged In Pause Menu", Time.time - CritterEscape.TimePauseStarted, true);
        
        if(!CritterEscape.IsMuted)
            AudioListener.volume = 1.0f;
        
        CritterEscape.ModalScreenIsActive = false;
    }
    
    /// <summary>
    /// Starts the per-frame loop as soon as the component exists, and resets the intro clock so the
    /// staged animations replay from the start.
    /// </summary>
    void Awake()
    {
        startTime = 0;
        StartCoroutine(CoroutineUpdate());
    }
    
    /// <summary>
    /// Exposes this instance through the static field once Unity has started the component.
    /// </summary>
    void Start()
    {
        PauseMenuInstance = this;
    }
    
    void Destroy()
    {
        Debug.Log("PauseMenu instance was destroyed");
    }
    
    /// <summary>
    /// Alert callbacks: unless the dialogue was marked not skippable, clear the alert flag and hide
    /// the backdrop so clicks reach the buttons again.
    /// </summary>
    private void AlertButtonClicked(string text)
    {
		if (!CannotSkipDialogue)
		{
			ShowingErrorPanel = false;
			if (LoadingBG != null)
			{
				LoadingBG.Alpha = 0.0f;
			}
		}
    }
    
    private void AlertButtonCanceled()
    {
		if (!CannotSkipDialogue)
		{
			ShowingErrorPanel = false;
			if (LoadingBG != null)
			{
				LoadingBG.Alpha = 0.0f;
			}
		}
    }
    
    /// <summary>
    /// The balance string is not read; the counter is refreshed from CritterEscape.PlayerCrystals.
    /// </summary>
    public void OnMobaCoinBalanceUpdate(string balance)
    {
        UpdateCurrencyCounter();
    }
    
    /// <summary>
    /// Updates the purchased-crystal total only when the call succeeded, a dictionary came back and
    /// it holds this exact key; in any other case nothing changes and a log line is written.
    /// </summary>
    public void OnCurrencyUpdate(bool success, IDictionary<string, int> balances)
    {        
        if (success && balances != null && balances.ContainsKey("2840547487"))
        {
            CritterEscape.PlayerCrystalsPurchased = balances["2840547487"];
            // Buttons are refreshed before the counter so affordability reflects the new total.
            UpdatePurchaseButtons();
            UpdateCurrencyCounter();
        }
        else
        {
            Debug.Log("OnCurrencyUpdate unsuccessful");
        }
    }
    
    /// <summary>
    /// Shortcut that shows the alert as skippable.
    /// </summary>
    public static void ShowPurchaseDialogue(string title,string msg){
        ShowPurchaseDialogue(title,msg,false);						
    }
    /// <summary>
    /// Raises the alert state and puts a fresh 0.85-alpha fader across the full screen on the
    /// loading layer. While ShowingErrorPanel is true, DoClick does nothing but try to dismiss it.
    /// </summary>
    public static void ShowPurchaseDialogue(string title,string msg, bool notSkippable){				
		ShowingErrorPanel = true;

		CannotSkipDialogue = notSkippable;

		// The previous backdrop is removed first so repeated calls do not stack faders on the
		// layer.
		if (LoadingBG != null)
		{
			SpriteCollection.Remove(mLoadingLayer, LoadingBG);
		}

		LoadingBG = null;
		
        if (LoadingBG == null)
        {
            LoadingBG = new Sprite(HUDAtlas);
            SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
        }

		LoadingBG.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Fader);
		LoadingBG.ScreenPosition = new Rect(0, 0, Screen.width, Screen.height);
		LoadingBG.Alpha = 0.85f;
    }
    
    /// <summary>
    /// Grows the counter to twice its size while fading it out over 0.5 s, then after 0.6 s snaps
    /// it back to normal scale and full alpha. The wait uses real time so it is unaffected by
    /// Time.timeScale.
    /// </summary>
    private IEnumerator AnimateCurrencyCounter()
    {
        CurrencyCounter.AnimateScale(2.0f, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
        CurrencyCounter.AnimateAlpha(0.0f, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
        //.6 sec delay
        float startTime = Time.realtimeSinceStartup;
        
        float timer = Time.realtimeSinceStartup - startTime;
        
        while(timer < 0.6f)
        {
            timer = Time.realtimeSinceStartup - startTime;
            yield return null;
        }
        
        CurrencyCounter.SetScale(1.0f);
        CurrencyCounter.SetAlpha(1.0f);
    }
    
    /// <summary>
    /// Runs for the life of the component, once after each frame is rendered. A pending scene
    /// change takes priority over input and the intro.
    /// </summary>
    private IEnumerator CoroutineUpdate()
    {
        while(true)
        {
            yield return new WaitForEndOfFrame();
            if(isLoadingMain)
            {
                // Chapters 0 and 6 go back to chapter select; others go back to level select.
                if (CritterEscape.CurrentChapter == 0 || CritterEscape.CurrentChapter == 6)
                {
                    CritterEscape.ReturnToChapterSelect();
                }
                else
                    CritterEscape.ReturnToLevelSelect();
            }
            else if (isLoadingLevel)
            {
                // The prologue chapter reloads its own level without logging a reset event.
                if (CritterEscape.CurrentChapter == 0)
                    CritterEscape.ReloadPrologueLevel();
                else
                {
                    CritterEscape.TrackEvent("Levels Reset", true);
                    CritterEscape.ReloadLevel();
                }
            }
            else
            {
                DoUpdate();
                HandleIntroAnimations();
            }
        }
    }
    
    /// <summary>
    /// Escape resumes the game at once; the Menu key consumes the frame without touching mouse
    /// state. The last-frame flag is still updated while a purchase is in progress, so a press and
    /// release made during it do not turn into a click afterwards.
    /// </summary>
    private void DoUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ReturnToGame();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            return;
        }
        mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);

        if (!IsMakingPurchase)
        {
            DoClick();
        }

        mouseDownLastFrame = mouseDownThisFrame;
    }
    
    /// <summary>
    /// Converts the mouse into top-left-origin coordinates to match sprite ScreenPosition rects: on
    /// a 640-pixel-high screen a mouse y of 600 becomes 40.
    /// </summary>
    public void DoClick()
    {
        float x = Input.mousePosition.x;
        float y = Screen.height - Input.mousePosition.y;

        // The press edge only records a point; all actions happen on the release edge.
        if (!mouseDownLastFrame && mouseDownThisFrame)
            mouseDown = new Vector2(x, y);

        if (mouseDownLastFrame && !mouseDownThisFrame)
        {
			mouseUp = new Vector2(x, y);
            // With an alert up, the release goes to the else branch at the end and only dismisses
            // it.
            if (!ShowingErrorPanel)
            {
                // Scales the base-resolution hit areas to this screen: if the screen is twice the
                // base width, the mute area's x of 160 becomes 320 and its width 159 becomes 318.
                float multX = Screen.width / CritterEscape.BaseResolution.x;
                float multY = Screen.height / CritterEscape.BaseResolution.y;
                
                Rect adjustedReload = new Rect(ReloadLevelHitArea.x * multX, ReloadLevelHitArea.y * multY, ReloadLevelHitArea.width * multX, ReloadLevelHitArea.height * multY);
                Rect adjustedHome = new Rect(MainMenuHitArea.x * multX, MainMenuHitArea.y * multY, MainMenuHitArea.width * multX, MainMenuHitArea.height * multY);
                Rect adjustedHelp = new Rect(InfoHitArea.x * multX, InfoHitArea.y * multY, InfoHitArea.width * multX, InfoHitArea.height * multY);
                Rect adjustedMute = new Rect(MuteHitArea.x * multX, MuteHitArea.y * multY, MuteHitArea.width * multX, MuteHitArea.height * multY);
                
                // Order of checks: buy-more dialogue, purchase in progress, pickup confirmation,
                // then the screen's own buttons. A release that hits none of these resumes the
                // game.
                if (isConfirmingPurchase)
                {
                    // User can purchase crystals
                    if (PP_BuyButton.ScreenPosition.Contains(mouseDown) && PP_BuyButton.ScreenPosition.Contains(mouseUp))
                    {
                        // The store needs a connection; otherwise a store flag is set so it comes
                        // back here when closed. The buy-more dialogue closes whether or not the
                        // button was hit.
                        if (Application.internetReachability == NetworkReachability.NotReachable)
                            CritterEscape.ShowAlert("No internet connection!", "The Store requires an internet connection, please try again later.", "Okay");
                        else
                        {
                            StoreMenu.ReturnToPauseMenu = true;
                            CritterEscape.DisplayMenu("StoreMenu");
                        }
                    }
                    DisablePurchaseDialogue();
                }
                else if (isConfirmingPickupPurchase == "pending")
                {
                    // A purchase is in progress; clicks are ignored
                }
                else if (isConfirmingPickupPurchase != "no")
                {
                    // Confirm pressed: the balance is checked again, and the purchase starts only
                    // if the button still shows the bright available texture, so a bought item
                    // cannot be bought twice. Too few crystals switches to the buy-more dialogue.
                    // Coroutines are started by name, so these strings must match the method
                    // names.
                    if (PP_BuyButton.ScreenPosition.Contains(mouseDown) && PP_BuyButton.ScreenPosition.Contains(mouseUp))
                    {
                        Debug.Log("Clicking Purchase button");
                        switch (isConfirmingPickupPurchase)
                        {
                            case "flash" :
                                if (CritterEscape.PlayerCrystals >= CritterEscape.LightningPurchaseCost)
                                {
                                    if (Lightning_Button.TexturePosition == GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG)
                                        StartCoroutine("PurchaseFlash");
                                }
                                else
                                {
                                    DisplayPurchaseDialogue();
                                }
                                break;
                            case "ghost":
                                if (CritterEscape.PlayerCrystals >= CritterEscape.GhostPurchaseCost)
                                {
                                    if (Ghost_Button.TexturePosition == GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG)
                                        StartCoroutine("PurchaseGhost");
                                }
                                else
                                {
                                    DisplayPurchaseDialogue();
                                }
                                break;
                            case "rampage":
                                if (CritterEscape.PlayerCrystals >= CritterEscape.BeakerPurchaseCost)
                                {
                                    if (Beaker_Button.TexturePosition == GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG)
                                        StartCoroutine("PurchaseRampage");
                                }
                                else
                                {
                                    DisplayPurchaseDialogue();
                                }
                                break;
                                
                            // Both "welk uniform" and "mighty muck" run PurchaseMightyMuck; the
                            // hat button opens the "mighty muck" confirmation.
                            case "welk uniform":
                                if (CritterEscape.PlayerCrystals >= CritterEscape.MightyMuckPurchaseCost)
                                {
                                    Debug.Log("Comparing Texture Positions");
                                    if (WelkHat_Button.TexturePosition == GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG)
                                    {
                                        Debug.Log("Purchasing Mighty Muck");
                                        StartCoroutine("PurchaseMightyMuck");
                                    }
                                }
                                else
                                {
                                    Debug.Log("Not enough lumins for Mighty Muck [2]");
                                    DisplayPurchaseDialogue();
                                }
                                break;
                            case "mighty muck":
                                if (CritterEscape.PlayerCrystals >= CritterEscape.MightyMuckPurchaseCost)
                                {
                                    Debug.Log("Comparing Texture Positions");
                                    if (WelkHat_Button.TexturePosition == GUIAtlas.HUDAtlas_GRAPHIC_CrystalBG)
                                    {
                                        Debug.Log("Purchasing Mighty Muck");
                                        StartCoroutine("PurchaseMightyMuck");
                                    }
                                }
                                else
                                {
                                    Debug.Log("Not enough lumins for Mighty Muck [2]");
                                    DisplayPurchaseDialogue();
                                }
                                break;
                            // Any other key falls back to the buy-more dialogue.
                            default:
                                DisplayPurchaseDialogue();
                                break;
                        }
                    }
                    else if (PP_CancelButton.ScreenPosition.Contains(mouseDown) && PP_CancelButton.ScreenPosition.Contains(mouseUp))
                    {
                        DisablePurchaseDialogue();
                    }
                }
                else if (adjustedReload.Contains(mouseDown) && adjustedReload.Contains(mouseUp))
                {
                    isLoadingLevel = true;
                    SetupLoadingScreen();

					CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
                }
                else if (adjustedHome.Contains(mouseDown) && adjustedHome.Contains(mouseUp))
                {
                    isLoadingMain = true;
                    SetupLoadingScreen();

					CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
                }
                else if (adjustedHelp.Contains(mouseDown) && adjustedHelp.Contains(mouseUp))
                {
                    CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
                    CritterEscape.DisplayMenu("HelpScreen");
                }
                else if (CustomizationButton.ScreenPosition.Contains(mouseDown) && CustomizationButton.ScreenPosition.Contains(mouseUp))
                {
                    CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
                    CritterEscape.DisplayMenu("CustomizationMenu");
                }
                else if (!CritterEscape.IsMuted && adjustedMute.Contains(mouseDown) && adjustedMute.Contains(mouseUp))
                {
                    MuteSound(true);
                }
                else if (CritterEscape.IsMuted && adjustedMute.Contains(mouseDown) && adjustedMute.Contains(mouseUp))
                {
                    MuteSound(false);
                    CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
                }
                else if (Lightning_Button.ScreenPosition.Contains(mouseDown) && Lightning_Button.ScreenPosition.Contains(mouseUp))
                {
                    if (!DidPurchaseFlash)
                    {
                        if (CritterEscape.PlayerCrystals >= CritterEscape.LightningPurchaseCost)
                        {
                            DisplayPickupConfirmationDialogue("flash");
                        }
                        else
                        {
                            DisplayPurchaseDialogue();
                        }
                    }
                }
                else if (Ghost_Button.ScreenPosition.Contains(mouseDown) && Ghost_Button.ScreenPosition.Contains(mouseUp))
                {
                    if (!DidPurchaseGhost)
                    {
                        if (CritterEscape.PlayerCrystals >= CritterEscape.GhostPurchaseCost)
                        {
                            DisplayPickupConfirmationDialogue("ghost");
                        }
                        else
                        {
                            DisplayPurchaseDialogue();
                        }
                    }
                }
                else if (Beaker_Button.ScreenPosition.Contains(mouseDown) && Beaker_Button.ScreenPosition.Contains(mouseUp))
                {
                    if (!DidPurchaseRampage)
                    {
                        if (CritterEscape.PlayerCrystals >= CritterEscape.BeakerPurchaseCost)
                        {
                            DisplayPickupConfirmationDialogue("rampage");
                        }
                        else
                        {
                            DisplayPurchaseDialogue();
                        }
                    }
                }
                else if (WelkHat_Button.ScreenPosition.Contains(mouseDown) && WelkHat_Button.ScreenPosition.Contains(mouseUp))
                {
                    if (!DidPurchaseWelkHat)
                    {
                        if (CritterEscape.PlayerCrystals >= CritterEscape.MightyMuckPurchaseCost)
                        {
                            DisplayPickupConfirmationDialogue("mighty muck");
                        }
                        else
                        {
                            DisplayPurchaseDialogue();
                        }
                    }
                }
                else if (LuminContainer.ScreenPosition.Contains(mouseDown) && LuminContainer.ScreenPosition.Contains(mouseUp))
                {
                    // player has clicked on the container and wants to buy coins
                    DisplayPurchaseDialogue(true);
                }
                else
                {
                    ReturnToGame();
                }
            }
            else{
				// Same dismissal as the alert callbacks.
				if (!CannotSkipDialogue)
				{
					ShowingErrorPanel = false;
					if (LoadingBG != null)
					{
						LoadingBG.Alpha = 0.0f;
					}
				}
            }
        }
    }
    
    /// <summary>
    /// Reuses the loading sprites if they exist, or creates them on the loading layer, then lays a
    /// 0.85-alpha fader over the whole screen with the loading text centred on it.
    /// </summary>
    public void SetupLoadingScreen()
    {
		float screenW = Screen.width;
        float screenH = Screen.height;
        float midX = screenW * 0.5f;
        float midY = screenH * 0.5f;
        float aspectX = GUIAtlas.AspectMod.x;
        float aspectY = GUIAtlas.AspectMod.y;
        
        if (LoadingBG == null)
        {
            LoadingBG = new Sprite(HUDAtlas);
            SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
        }
        LoadingBG.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Fader);
		
		if(Loading == null)
		{
			Loading = new Sprite(HUDAtlas);
			SpriteCollection.PushBack(mLoadingLayer, Loading);
		}
		Loading.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LoadingText);

		LoadingBG.ScreenPosition = new Rect(0, 0, screenW, screenH);
        Loading.ScreenPosition = new Rect(midX - Loading.TexturePosition.width * aspectX * 0.5f, midY - Loading.TexturePosition.height * aspectY * 0.5f, Loading.TexturePosition.width * aspectX, Loading.TexturePosition.height * aspectY);
        
        LoadingBG.Alpha = 0.85f;
        Loading.Alpha = 1.0f;
    }
    
    /// <summary>
    /// Resumes play: gameplay flag on, time scale restored to the game value, and the HUD matching
    /// the chapter is shown and laid out, the prologue HUD for chapter index 0.
    /// </summary>
    public void ReturnToGame()
    {
        CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
        CritterEscape.GameplayActive = true;
        Time.timeScale = CritterEscape.GameTimeScale;
        
        ChapterData chapterData = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];

        if (chapterData.Index.ToString() == "0")
        {
            CritterEscape.DisplayMenu("PrologueHUD");
            PrologueHUD.Redraw(Screen.width, Screen.height);
        }
        else
        {
            CritterEscape.DisplayMenu("HUD");
            HUD.Redraw(Screen.width, Screen.height);
        }
    }
    
    /// <summary>
    /// Shortcut for the "out of crystals" wording.
    /// </summary>
    public void DisplayPurchaseDialogue()
    {
        DisplayPurchaseDialogue(false);
    }
    
    /// <summary>
    /// Resets any open dialogue first so only one confirmation state is active, then routes the
    /// next click to the buy-more branch. The cancel button stays hidden because
    /// DisablePurchaseDialogue set its scale and alpha to 0.
    /// </summary>
    public void DisplayPurchaseDialogue(bool isContainer)
    {
        DisablePurchaseDialogue();
        
        float screenW = Screen.width;
        float screenH = Screen.height;
        float midX = screenW * 0.5f;
        float midY = screenH * 0.5f;
        float aspectX = GUIAtlas.AspectMod.x;
        float aspectY = GUIAtlas.AspectMod.y;
        
        Dimmer.Alpha = 0.85f;
        isConfirmingPurchase = true;
        
        PP_BuyButton.Alpha = 1.0f;
        
        // The container click uses the "need more" text; an unaffordable item uses "out of
        // crystals".
        if (isContainer)
        {
            PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_NeedMoreCrystals);
        }
        else
        {
            PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals);
        }
        
        PurchaseDialogue.ScreenPosition = new Rect(midX - (PurchaseDialogue.TexturePosition.width * 0.5f * aspectX), midY - ((PurchaseDialogue.TexturePosition.height * 0.5f) - 20.0f) * aspectY, PurchaseDialogue.TexturePosition.width * aspectX, PurchaseDialogue.TexturePosition.height * aspectY);
        
        PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_OutofMoneyCritter);
        PP_BuyButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_BuyMoreNowButton);
        
        PP_TCB.ScreenPosition = new Rect( midX - (PP_TCB.TexturePosition.width * 0.5f * aspectX), midY - ((PP_TCB.TexturePosition.width * 0.5f) + 132.0f) * aspectY, PP_TCB.TexturePosition.width * aspectX, PP_TCB.TexturePosition.height * aspectY);
        PP_BuyButton.ScreenPosition = new Rect( midX - (PP_BuyButton.TexturePosition.width * 0.5f * aspectX), midY - ((PP_BuyButton.TexturePosition.width * 0.5f) - 140.0f) * aspectY, PP_BuyButton.TexturePosition.width * aspectX, PP_BuyButton.TexturePosition.height * aspectY);
        
        // Text fades in over 0.3 s, the picture over 0.2 s, the buy button pops from scale 0 with
        // an elastic curve over 1.2 s, and the backing fades in over 0.2 s.
        SelrolinGUIInterpolation.InterpolateGUI(PurchaseDialogue, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(PP_TCB, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
        SelrolinGUIInterpolation.InterpolateGUI(PP_BuyButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.2f);
        PurchasePanel.AnimateAlpha(1.0f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
    }
    
    /// <summary>
    /// Opens the confirm dialogue for one power-up; the type becomes isConfirmingPickupPurchase,
    /// which DoClick reads on the next release. The picture follows the type, and an unknown type
    /// shows the crystal.
    /// </summary>
    public void DisplayPickupConfirmationDialogue(string type)
    {
        DisablePurchaseDialogue();
        
        float screenW = Screen.width;
        float screenH = Screen.height;
        float midX = screenW * 0.5f;
        float midY = screenH * 0.5f;
        float aspectX = GUIAtlas.AspectMod.x;
        float aspectY = GUIAtlas.AspectMod.y;
        
        isConfirmingPickupPurchase = type;
        
        PP_BuyButton.Alpha = 1.0f;
        PP_CancelButton.Alpha = 1.0f;
        
        Dimmer.Alpha = 0.85f;
        
        switch(type)
        {
            case "flash":
                PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LightningBolt);
                break;
            case "ghost":
                PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Ghost);
                break;
            case "rampage":
                PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Rampage);
                break;
            case "welk uniform":
                PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHat);
                break;
            case "mighty muck":
                PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHat);
                break;
            default:
                PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Crystal);
                break;
        }
        
        PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_UseThisCrystal);
        PurchaseDialogue.ScreenPosition = new Rect(midX - (PurchaseDialogue.TexturePosition.width * 0.5f * aspectX), midY - ((PurchaseDialogue.TexturePosition.height * 0.5f) - 20.0f) * aspectY, PurchaseDialogue.TexturePosition.width * aspectX, PurchaseDialogue.TexturePosition.height * aspectY);
        
        PP_BuyButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_ConfirmPurchaseButton);
        PP_CancelButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CancelPurchaseButton);
        
        // The welk uniform picture is placed 15 base units lower than the others (75 instead of
        // 90).
        if (type == "welk uniform")
            PP_TCB.ScreenPosition = new Rect( midX - (PP_TCB.TexturePosition.width * 0.5f * aspectX), midY - ((PP_TCB.TexturePosition.width * 0.5f) + 75f) * aspectY, PP_TCB.TexturePosition.width * aspectX, PP_TCB.TexturePosition.height * aspectY);
        else
            PP_TCB.ScreenPosition = new Rect( midX - (PP_TCB.TexturePosition.width * 0.5f * aspectX), midY - ((PP_TCB.TexturePosition.width * 0.5f) + 90.0f) * aspectY, PP_TCB.TexturePosition.width * aspectX, PP_TCB.TexturePosition.height * aspectY);
        
        // Confirm and cancel are centred 120 base units right and left of the middle; both are
        // sized from the confirm button's texture.
        PP_BuyButton.ScreenPosition = new Rect( midX - ((PP_BuyButton.TexturePosition.width * 0.5f) - 120.0f) * aspectX, midY - ((PP_BuyButton.TexturePosition.width * 0.5f) - 110.0f) * aspectY, PP_BuyButton.TexturePosition.width * aspectX, PP_BuyButton.TexturePosition.height * aspectY);
        PP_CancelButton.ScreenPosition = new Rect( midX - ((PP_BuyButton.TexturePosition.width * 0.5f) + 120.0f) * aspectX, midY - ((PP_BuyButton.TexturePosition.width * 0.5f) - 110.0f) * aspectY, PP_BuyButton.TexturePosition.width * aspectX, PP_BuyButton.TexturePosition.height * aspectY);
        
        // Cancel pops in slightly faster (1.2 s) than confirm (1.4 s).
        SelrolinGUIInterpolation.InterpolateGUI(PurchaseDialogue, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(PP_TCB, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
        SelrolinGUIInterpolation.InterpolateGUI(PP_BuyButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.4f);
        SelrolinGUIInterpolation.InterpolateGUI(PP_CancelButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.2f);
        PurchasePanel.AnimateAlpha(1.0f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
    }
    
    /// <summary>
    /// Hides every dialogue part and clears both confirmation states. The purchase coroutines call
    /// it at their end, and both dialogue openers call it first.
    /// </summary>
    public void DisablePurchaseDialogue()
    {
        Dimmer.Alpha = 0.0f;
        isConfirmingPickupPurchase = "no";
        isConfirmingPurchase = false;
        PP_TCB.Alpha = 0.0f;
        PP_BuyButton.Scale = 0.0f;
        PP_BuyButton.Alpha = 0.0f;
        PP_CancelButton.Scale = 0.0f;
        PP_CancelButton.Alpha = 0.0f;
        PurchasePanel.SetAlpha(0.0f);
        PurchaseDialogue.Alpha = 0.0f;
    }
    
    /// <summary>
    /// Marks the purchase as pending so clicks are ignored, sets the flag before
    /// UpdatePurchaseButtons so the button shows the selected look, activates the effect, adds the
    /// cost to the spent total and refreshes the counter. The icon grows to 2x and fades over 0.3
    /// s, then after 0.5 s of real time grows back from 0 and fades in; finally the dialogue
    /// closes.
    /// </summary>
    private IEnumerator PurchaseRampage()
    {
        isConfirmingPickupPurchase = "pending";
        CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
        DidPurchaseRampage = true;
        CritterEscape.Player.ActivateInfiniHulk();
        CritterEscape.PlayerCrystalsSpent += CritterEscape.BeakerPurchaseCost;
        UpdateCurrencyCounter();
        StartCoroutine("AnimateCurrencyCounter");
        CritterEscape.InAppPurchasesThisSession++;
        
        CritterEscape.TrackEvent("Purchased Rampage", true);
        
        UpdatePurchaseButtons();
        
        SelrolinGUIInterpolation.InterpolateGUI(Beaker_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
        SelrolinGUIInterpolation.InterpolateGUI(Beaker_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(Beaker_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
        //.5 sec delay
        float startTime = Time.realtimeSinceStartup;
        
        float timer = Time.realtimeSinceStartup - startTime;
        
        while(timer < 0.5f)
        {
            timer = Time.realtimeSinceStartup - startTime;
            yield return null;
        }
        
        SelrolinGUIInterpolation.InterpolateGUI(Beaker_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(Beaker_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        isConfirmingPickupPurchase = "no";
        
        DisablePurchaseDialogue();
    }
    
    /// <summary>
    /// Same sequence as PurchaseRampage for the ghost item and its cost.
    /// </summary>
    private IEnumerator PurchaseGhost()
    {
        isConfirmingPickupPurchase = "pending";
        CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
        DidPurchaseGhost = true;
        CritterEscape.Player.ActivateInfiniGhost();
        CritterEscape.PlayerCrystalsSpent += CritterEscape.GhostPurchaseCost;
        UpdateCurrencyCounter();
        StartCoroutine("AnimateCurrencyCounter");
        CritterEscape.InAppPurchasesThisSession++;
        
        CritterEscape.TrackEvent("Purchased Ghost", true);
        
        UpdatePurchaseButtons();
        
        SelrolinGUIInterpolation.InterpolateGUI(Ghost_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
        SelrolinGUIInterpolation.InterpolateGUI(Ghost_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(Ghost_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
        //.5 sec delay
        float startTime = Time.realtimeSinceStartup;
        
        float timer = Time.realtimeSinceStartup - startTime;
        
        while(timer < 0.5f)
        {
            timer = Time.realtimeSinceStartup - startTime;
            yield return null;
        }
        
        SelrolinGUIInterpolation.InterpolateGUI(Ghost_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(Ghost_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        isConfirmingPickupPurchase = "no";
        
        DisablePurchaseDialogue();
    }
    
    /// <summary>
    /// Same sequence as PurchaseRampage for the lightning item and its cost.
    /// </summary>
    private IEnumerator PurchaseFlash()
    {
        isConfirmingPickupPurchase = "pending";
        CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
        DidPurchaseFlash = true;
        CritterEscape.Player.ActivateInfiniLightning();
        CritterEscape.PlayerCrystalsSpent += CritterEscape.LightningPurchaseCost;
        UpdateCurrencyCounter();
        StartCoroutine("AnimateCurrencyCounter");
        CritterEscape.InAppPurchasesThisSession++;
        
        CritterEscape.TrackEvent("Purchased Lightning", true);
        
        UpdatePurchaseButtons();
        
        SelrolinGUIInterpolation.InterpolateGUI(Lightning_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
        SelrolinGUIInterpolation.InterpolateGUI(Lightning_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(Lightning_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
        //.5 sec delay
        float startTime = Time.realtimeSinceStartup;
        
        float timer = Time.realtimeSinceStartup - startTime;
        
        while(timer < 0.5f)
        {
            timer = Time.realtimeSinceStartup - startTime;
            yield return null;
        }
        
        SelrolinGUIInterpolation.InterpolateGUI(Lightning_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(Lightning_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        isConfirmingPickupPurchase = "no";
        
        DisablePurchaseDialogue();
    }
    
    /// <summary>
    /// Same sequence for the welk uniform, charging WelkHatPurchaseCost and activating the uniform
    /// effect.
    /// </summary>
    private IEnumerator PurchaseWelkHat()
    {
        isConfirmingPickupPurchase = "pending";
        CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
        DidPurchaseWelkHat = true;
        CritterEscape.Player.ActivateInfiniWelkUniform();
        CritterEscape.PlayerCrystalsSpent += CritterEscape.WelkHatPurchaseCost;
        UpdateCurrencyCounter();
        StartCoroutine("AnimateCurrencyCounter");
        CritterEscape.InAppPurchasesThisSession++;
        
        CritterEscape.TrackEvent("Purchased Welk Hat", true);
        
        UpdatePurchaseButtons();
        
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
        //.5 sec delay
        float startTime = Time.realtimeSinceStartup;
        
        float timer = Time.realtimeSinceStartup - startTime;
        
        while(timer < 0.5f)
        {
            timer = Time.realtimeSinceStartup - startTime;
            yield return null;
        }
        
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        isConfirmingPickupPurchase = "no";
        
        DisablePurchaseDialogue();
    }
    
    /// <summary>
    /// Sets all four purchase flags, so every power-up button turns to the selected look and none
    /// can be bought again until ResetPurchases; it charges MightyMuckPurchaseCost once and
    /// animates the hat button.
    /// </summary>
    private IEnumerator PurchaseMightyMuck()
    {
        isConfirmingPickupPurchase = "pending";
        CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
        DidPurchaseFlash = true;
        DidPurchaseGhost = true;
        DidPurchaseRampage = true;
        DidPurchaseWelkHat = true;
        CritterEscape.Player.ActivateMightyMuck();
        CritterEscape.PlayerCrystalsSpent += CritterEscape.MightyMuckPurchaseCost;
        UpdateCurrencyCounter();
        StartCoroutine("AnimateCurrencyCounter");
        CritterEscape.InAppPurchasesThisSession++;
        
        CritterEscape.TrackEvent("Purchased Mighty Muck", true);
        
        UpdatePurchaseButtons();
        
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 1.2f);
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(2, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 0.3f);
        //.5 sec delay
        float startTime = Time.realtimeSinceStartup;
        
        float timer = Time.realtimeSinceStartup - startTime;
        
        while(timer < 0.5f)
        {
            timer = Time.realtimeSinceStartup - startTime;
            yield return null;
        }
        
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.3f);
        isConfirmingPickupPurchase = "no";
        
        DisablePurchaseDialogue();
    }
    
    /// <summary>
    /// Called every frame; starts each stage once when real time since the first call passes its
    /// threshold: 0.1 s frame, 0.2 s title and reload, 0.25 s customization, mute and star, 0.3 s
    /// lightning and unmute, 0.35 s ghost, main menu and container, 0.4 s beaker and info, 0.45 s
    /// welk hat, 0.55 s counter. Real time keeps it independent of Time.timeScale.
    /// </summary>
    public void HandleIntroAnimations()
    {
        if (startTime == 0)
            startTime = Time.realtimeSinceStartup;
            
        float time = Time.realtimeSinceStartup - startTime;
        
        if(time > 0.1f && !introStep1)
        {
            introStep1 = true;
            // Slides the frame pieces onto the screen by offsets matching their starting positions
            // in Redraw, over 0.2 s.
            SelrolinGUIInterpolation.InterpolateGUI(BGTopStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, 124 * GUIAtlas.AspectMod.y, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(BGBottomStretch, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, -104 * GUIAtlas.AspectMod.y, 0), 0.2f);

            SelrolinGUIInterpolation.InterpolateGUI(BGTop, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, (GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height + 96) * GUIAtlas.AspectMod.y, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(BGBottom, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, (GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height + 74) * (-GUIAtlas.AspectMod.y), 0), 0.2f);
        }
        
        if(time > 0.2f && !introStep3)
        {
            introStep3 = true;
            SelrolinGUIInterpolation.InterpolateGUI(TapToUnpause, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(ReloadLevel, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.2f);
            SelrolinGUIInterpolation.InterpolateGUI(TitleText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(DescriptionText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(ChallengeText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            LevelText.AnimateAlpha(1.0f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
        }
        
        if(time > 0.25f && !introStep5)
        {
            introStep5 = true;
            SelrolinGUIInterpolation.InterpolateGUI(CustomizationButton, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(CustomizationIcon, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(CustomizationText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(Mute, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.2f);
            SelrolinGUIInterpolation.InterpolateGUI(CStarLeft, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.2f);
            SelrolinGUIInterpolation.InterpolateGUI(CStarRight, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.2f);
        }
        
        if(time > 0.3f && !introStep6)
        {
            introStep6 = true;
            // Cost labels fade in only for items not yet bought, matching UpdatePurchaseButtons,
            // which hides the cost of bought items.
            if (!DidPurchaseFlash)
                Lightning_Cost.AnimateAlpha(1.0f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
            SelrolinGUIInterpolation.InterpolateGUI(Unmute, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.2f);
            SelrolinGUIInterpolation.InterpolateGUI(Lightning_Button, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(Lightning_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
        }
        
        if(time > 0.35f && !introStep7)
        {
            introStep7 = true;
            if (!DidPurchaseGhost)
                Ghost_Cost.AnimateAlpha(1.0f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
            SelrolinGUIInterpolation.InterpolateGUI(MainMenu, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.2f);
            if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.MOBAGE){
				// Raises the counter container 84 base units from its parked position over 0.2 s.
				SelrolinGUIInterpolation.InterpolateGUI(LuminContainer, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, -84 * GUIAtlas.AspectMod.y, 0), 0.2f);
			}
			else
			{
				SelrolinGUIInterpolation.InterpolateGUI(LuminContainer, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, -84 * GUIAtlas.AspectMod.y, 0), 0.2f);
			}
            SelrolinGUIInterpolation.InterpolateGUI(Ghost_Button, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(Ghost_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
        }
        
        if(time > 0.4f && !introStep8)
        {
            introStep8 = true;
            if (!DidPurchaseRampage)
                Beaker_Cost.AnimateAlpha(1.0f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
            SelrolinGUIInterpolation.InterpolateGUI(Info, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1.2f);
            SelrolinGUIInterpolation.InterpolateGUI(Beaker_Button, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(Beaker_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
        }
        
        if (time > 0.45f && !introStep9)
        {
            introStep9 = true;
            if (!DidPurchaseWelkHat)
                WelkHat_Cost.AnimateAlpha(1.0f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
            SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Button, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
            SelrolinGUIInterpolation.InterpolateGUI(WelkHat_Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.2f);
        }
        
        if (time > 0.55f && !introStep10)
        {
            introStep10 = true;
            // The counter fades in last, after all power-up buttons.
            CurrencyCounter.AnimateAlpha(1.0f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
        }
    }

    /// <summary>
    /// Both top buttons thump over 2 s; the mute flag is stored globally and volume goes straight
    /// to 0 or 1, with the Unmute overlay shown only while muted.
    /// </summary>
    public void MuteSound(bool mute)
    {
        SelrolinGUIInterpolation.InterpolateGUI(Mute, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2.0f);
        SelrolinGUIInterpolation.InterpolateGUI(Unmute, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2.0f);
        CritterEscape.IsMuted = mute;
        if (CritterEscape.IsMuted)
        {
            AudioListener.volume = 0;
            Unmute.Alpha = 1;
        }
        else
        {
			AudioListener.volume = 1;
            Unmute.Alpha = 0;
        }
    }

    /// <summary>
    /// Maps a lowercase challenge key, or that key plus "Desc", to its text rect; "Desc" stays
    /// mixed case because Setup appends it after ToLower. "bully" uses the Clobber title, and
    /// "bully" and "clever" share the knock-out description. An unknown key returns a zero-size
    /// rect.
    /// </summary>
    private static Rect GetRectForText(string txt)
    {
        switch (txt)
        {
            case "challenge": return GUIAtlas.HUDAtlas_TEXT_Challenge;
            case "training": return GUIAtlas.HUDAtlas_TEXT_Training;
            case "usethiscrystal": return GUIAtlas.HUDAtlas_TEXT_UseThisCrystal;
            case "youareoutofcrystals": return GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals;
            case "needmorecrystals": return GUIAtlas.HUDAtlas_TEXT_NeedMoreCrystals;

            case "sneaky": return GUIAtlas.HUDAtlas_TEXT_Sneaky;
            case "sneakyDesc": return GUIAtlas.HUDAtlas_TEXT_EscapeWithoutBeingDetected;

            case "showoff": return GUIAtlas.HUDAtlas_TEXT_Showoff;
            case "showoffDesc": return GUIAtlas.HUDAtlas_TEXT_AlertAllCaptorsAndEscape;

            case "speedy": return GUIAtlas.HUDAtlas_TEXT_Speedy;
            case "speedyDesc": return GUIAtlas.HUDAtlas_TEXT_EscapeBeforeTheTimerExpires;

            case "risky": return GUIAtlas.HUDAtlas_TEXT_Risky;
            case "riskyDesc": return GUIAtlas.HUDAtlas_TEXT_EscapeWithoutUsingAnyItems;

            case "heroic": return GUIAtlas.HUDAtlas_TEXT_Heroic;
            case "heroicDesc": return GUIAtlas.HUDAtlas_TEXT_RescueAllCrittersAndEscape;
 
            case "bonus": return GUIAtlas.HUDAtlas_TEXT_Bonus;
            case "bonusDesc": return GUIAtlas.HUDAtlas_TEXT_Collect_All_The_Crystals;

            case "butterflies" : return GUIAtlas.HUDAtlas_TEXT_Butterflies;
            case "butterfliesDesc" : return GUIAtlas.HUDAtlas_TEXT_Collect_The_Butterflies;

            case "bully": return GUIAtlas.HUDAtlas_TEXT_Clobber;
            case "bullyDesc": return GUIAtlas.HUDAtlas_TEXT_KnockOutAllCaptorsAndEscape;

            case "greedy": return GUIAtlas.HUDAtlas_TEXT_Greedy;
            case "greedyDesc": return GUIAtlas.HUDAtlas_TEXT_CollectAllItemsAndEscape;

            case "clever": return GUIAtlas.HUDAtlas_TEXT_Clever;
            case "cleverDesc": return GUIAtlas.HUDAtlas_TEXT_KnockOutAllCaptorsAndEscape;
        }
        return new Rect();
    }
}
