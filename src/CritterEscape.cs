/*
 * Keeps the game's shared state in static fields and acts through one persistent component. Awake
 * stores the instance in Game and keeps it across scene loads, loads prefabs and every public
 * static AudioClip by field name, reads saved progress from PlayerPrefs, then builds the zone,
 * chapter and level catalogue. Menus are swapped by name through DisplayMenu, which pairs each
 * name with a Setup and Close call and with a component of the same name. Level flow runs through
 * LoadLevel, NextLevel, the Reload and ReturnTo methods, and FadeToFunction, which waits for the
 * fade alpha before calling one of them. CheckForAchievement scores finished levels into
 * LevelData, which SaveGameData writes back only after LoadGameData has completed, and store
 * callbacks subscribed in Start update xmGameData balances and unlocks.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// One instance is expected. Awake overwrites the static Game with each new instance, and static
/// helpers such as SetTheme, FadeToFunction and ShowAlert reach the component through Game, so they
/// fail if called before Awake runs.
/// </summary>
public class CritterEscape : MonoBehaviour
{
    public enum ControlSchemes
    {
        JoystickLoose, // As the player drags the joystick handle the game will treat it as the player tilting the joystick – i.e. the character will get faster the farther the handle moves from its center point.  Releasing it causes the handle to rebound back to center.
        JoystickFixed, // Same as above EXCEPT the handle stays in the place where the tap or click-and-drag motion ended.  remember that the tilt value is how far the finger moves from center, not how far it moves from where it started.
        DPadLeft, // Same as JoystickFixed but the center will always be 150x150 (scaled) pixels away from the bottom left corner of the screen.
        DPadRight, // Same as DPadLeft but the center will always be 150x150 (scaled) pixels away from the bottom right corner of the screen.
        PathDrawing // same behavior as the joystick EXCEPT you are drawing a path on the screen.  The act of drawing that path is what tilts your character; the actual shape you draw doesn't matter.
    }

    /// <summary>
    /// CheckForAchievement scores only Greedy, Sneaky, Speedy, Bully, Risky, Heroic, Showoff and
    /// Clever. None, Training, Bonus and Butterflies fall through its switch and earn no challenge
    /// point there.
    /// </summary>
    public enum ChallengeTypes
    {
        None,
        Greedy,
        Speedy,
        Sneaky,
        Bully,
        Risky,
        Heroic,
        Showoff,
        Clever,
        Training,
        Bonus,
        Butterflies
    }

    public enum ProductionAPIs
    {
        NONE,
        CRYSTAL,
        MOBAGE
    }

    public enum SupportedLanguages{
        ENGLISH,
        MANDARIN,
        FRENCH,
        ITALIAN,
        GERMAN,
        SPANISH,
        KOREAN,
        JAPANESE,
        PORTUGEUSE,
        HINDI,
        SWEDISH,
        DANISH,
        DUTCH,
        NORWEGIAN,
        RUSSIAN,
        ARABIC,
    }

    public static float GameVersion;
    public static SupportedLanguages CurrentLanguage = SupportedLanguages.ENGLISH;
    public static ProductionAPIs ProductionAPI = ProductionAPIs.NONE;

    /// <summary>
    /// Set in Awake. The static methods that touch the theme AudioSource, start coroutines or show
    /// alerts all go through it.
    /// </summary>
    public static CritterEscape Game = null;
    public static ChallangeData challangeData;
    public static CEPlayer Player = null;
    public static LineDrawer ActiveLineDrawer = null;
    /// <summary>
    /// Progress per level, keyed "L1" through "L" + FinalLevel, each holding three ints under "L",
    /// "C" and "A". NextLevel and CheckForAchievement set "L" to 1 to unlock a level.
    /// CheckForAchievement keeps the best score, from 1 to 3, in "A". LoadLevel reads "C", and the
    /// bonus tally sets it. The same name is also a type, which LoadLevel and CheckForAchievement
    /// use for catalogue entries; the context decides which one is meant.
    /// </summary>
    public static Dictionary<string, Dictionary<string, int>> LevelData;
    public static bool EditorMode = false;
    public static string ActiveHat = "Basic";
    public static bool JoystickChases = false;
    /// <summary>
    /// Only JoystickFixed is persisted. SaveGameData stores SEAC as 1 for it and 0 for any other
    /// scheme, and LoadGameData only ever sets JoystickFixed back. Any other choice therefore comes
    /// back as this startup value, JoystickLoose.
    /// </summary>
    public static ControlSchemes ControlScheme = ControlSchemes.JoystickLoose;
    public static CameraController CameraController = null;
    public static bool GameplayActive = false;
    /// <summary>
    /// InverseResolution is filled in Awake from the actual screen rather than from BaseResolution.
    /// For a 960 by 640 screen it is (1/960, 1/640).
    /// </summary>
    public static Vector2 BaseResolution = new Vector2(960f,640f);
    public static Vector2 InverseResolution;
    public static LevelScript ActiveLevelScript = null;
    public static string InterLevelScene = "DefaultTally";
    public static bool AllLevelsArePlayable = false;
    public static bool IsPreLevel = false;
    public static bool IsBonus = false;
    public static float LastZoomLevel = 2;
    public static Vector3 LastOffsetLevel = Vector3.zero;
    public static Vector3 LastTiltLevel = Vector3.zero;
    public static bool IsMuted = false;
    public static bool Initialized = false;
    public static bool RefreshHUD = false;
    
    public static float LevelFadeAlpha = 1.0f;
    public static bool LevelFadeIn = true;
    public static float DMagnitude = 0f;
    public static Vector2 DFocus;
    public static Vector2 DTouch;
    public static float GlobalVolume = 1f;

    /// <summary>
    /// The level exit paths write this before loading a scene. ReloadLevel uses "RESUME" or an
    /// empty string, the prologue reloads use "RESUME", and the ReturnTo methods set null.
    /// </summary>
    public static string LastTheme = "NONE";
    public static bool GotNewAchievement = false;
    public static bool GotAchievement = false;
    public static bool LevelNeedsTransition = true;
    public static bool UnlockedBonusLevel = false;
    public static bool UnlockedNewChapter = false;

    public static float SleepDistance = 4800;
    public static int AstarLayer = 13;

    public static InterLevelController InterLevelControl;
    public static bool ContinueMoving = false;
    public static bool DynamicCameraEnabled = true;

    public static GameObject PlayerPrefab; 
    public static GameObject PlayerGHPrefab; 
    public static GameObject PoofPrefab; 
    public static GameObject SmokePrefab; 
    public static GameObject StaticSpherePrefab; 
	public static GameObject SnowPrefab;

    public static Shader GlowComposeShader; 
    public static Shader GlowConeTapShader; 
    public static Shader GlowDownSampleShader; 
    public static Shader NightVisionShader;

    public static string CutsceneToLoad = "IntroCutscene";
    public static int MotionComicId = 0;

    /// <summary>
    /// Each of these clips, like every public static AudioClip field, is loaded in Awake from
    /// Sounds/ plus the field's own name. Renaming a field changes which asset it loads.
    /// </summary>
    public static AudioClip sClick;
    public static AudioClip sPurchase;
    public static AudioClip sAlarmLoop;

    public static AudioClip sCCTheme;
    public static AudioClip sTFTheme;
    public static AudioClip sLABTheme;
    public static AudioClip sPROTheme;
    public static AudioClip sBonusTheme;
    public static AudioClip sGHTheme;

    public static AudioClip sLevelComplete;
    public static AudioClip sLevelFailed;
    public static AudioClip sChallengeComplete;
    public static AudioClip sChallengeFailed;
    public static AudioClip sMightyMuckTheme;
    public static AudioClip sClownTheme;
    public static AudioClip sCowboyTheme;
    public static AudioClip sFruitTheme;
    public static AudioClip sHeadphonesTheme;
    public static AudioClip sTophatTheme;
    public static AudioClip sVikingTheme;
    public static AudioClip sNinjetteTheme;
    public static AudioClip sBrutusTheme;
    public static AudioClip sHolidayTheme;
    public static AudioClip sEndLevelDoor;
    public static AudioClip sPirateTheme;

	/// <summary>
	/// Starts true and acts as a one-time guard. LevelCompleted and LevelFailed do nothing while it
	/// is true and set it true themselves, so after either one runs, further calls are ignored
	/// until it is set false again.
	/// </summary>
	public static bool GameplayEnded = true;
    /// <summary>
    /// Zero means ToggleMusic has not muted the theme. Any other value is the volume to restore on
    /// the next toggle.
    /// </summary>
    public static float StoredMusicVolume = 0f;
    public static float GameTimeScale = 1f;
    public static int LastLevelPlayed = 0;
    public static int MediaID = 0;

    public static bool IsMediaCutscene = false;

	public static bool AdDownloadCompleted = false;
	public static bool AdImageDownloadCompleted = false;
	public static bool NoInternetConnection = false;
    public static int LevelFailCount = 0;
    public static bool HasDisplayedPromoAd = false;
    public static bool LastBonusCrystalCollected = false;
    
    public static bool ModalScreenIsActive = false;

    public static bool IsPlayingNonLevelTheme = false;
    public static float EnemyViewMod = 1f;

	public static bool DataLoadComplete = false;
	public static bool HasObtainedFreeCrystalsFromFacebook = false;
    public static bool NewAdsExist = false;
	public static bool AndroidBillingIsSupported = false;

    public static int LevelsPlayedThisSessionForAds = 0;

	public static bool isMarketingBuild = false;
	
    public static bool HasShownControlSelection = false;
    
    public static bool Setting_MusicEnabled = true;
    public static bool Setting_SwipeEnabled = true;
    public static bool Setting_FixedDPad = true;
    public static bool Setting_TiltEnabled = true;

    public static float TotalDistanceTraveled = 0f;
    public static float TimeAlarmActive = 0f;
    public static float TimeSinceLoad = 0f;
    public static float LevelsPlayedThisSession = 0f;
    public static float LevelsCompletedThisSession = 0f;
    public static float LevelsFailedThisSession = 0f;
    public static float LevelsRestartedThisSession = 0f;
    public static float InAppPurchasesThisSession = 0f;

    public static string DefaultMenu = "StartMenu";
    public static string CurrentMenu = "NONE";

    public static int AchievementPoints = 0;
    public static int CurrentZone = 0;
    public static int CurrentChapter = 0;
    public static int CurrentLevel = 0;
    /// <summary>
    /// Highest level number. The load, save and reset loops run from 1 to this value, and LoadLevel
    /// rejects anything above it. The last catalogue entry, built with index 146, is level 147.
    /// </summary>
    public static int FinalLevel = 147;

    /// <summary>
    /// Saved as GHP1, GHP2 and GHP3, with 1 for true. ResetAllSavedData clears all three.
    /// </summary>
    public static bool GHP1 = false;
    public static bool GHP2 = false;
    public static bool GHP3 = false;

    public static int LightningPurchaseCost = 20;
    public static int GhostPurchaseCost = 20;
    public static int BeakerPurchaseCost = 20;
    public static int WelkHatPurchaseCost = 20;

    public static int MightyMuckPurchaseCost = 50;

    /// <summary>
    /// The crystal balance is kept as three running totals rather than one number. Each total is
    /// saved under its own key: LUMP, LUMS and LUME.
    /// </summary>
    public static int PlayerCrystalsPurchased = 0;
    public static int PlayerCrystalsEarned = 0;
    public static int PlayerCrystalsSpent = 0;
    /// <summary>
    /// Derived balance clamped at zero. For example, purchased 10, earned 5 and spent 20 gives -5,
    /// which is reported as 0. The clamp does not change the stored totals.
    /// </summary>
    public static int PlayerCrystals{
        get{
            return (PlayerCrystalsPurchased + PlayerCrystalsEarned - PlayerCrystalsSpent) > 0 ?  PlayerCrystalsPurchased + PlayerCrystalsEarned - PlayerCrystalsSpent : 0;
        }
    }

    public static int PlayerCoins = 0;

    /// <summary>
    /// Every prologue round loads the scene "Level" + this value, so with 124 each round loads
    /// Level124. Only CurrentPrologueLevel tells the rounds apart.
    /// </summary>
    public static int PrologueLevelId = 124;
    public static int PrologueTooltipId = 0;
    public static float PrologueTooltipActiveTime = 0f;
    public static float TransitionAudioTime = 19f;

    /// <summary>
    /// Most per-level counters from here to FoundHiddenItem are cleared by ResetLevelStats and read
    /// by CheckForAchievement when a level is scored. TimePauseStarted is not cleared there.
    /// </summary>
    public static int TimesSeenByEnemies = 0;
    public static float TimeLevelStarted = 0f;
    public static float TimeLevelPaused = 0f;
    public static float TimePauseStarted = 0f;
    public static int PickupsCollected = 0;
    public static int TotalPickups = 0;
    public static int EnemiesDefeated = 0;
    public static int TotalEnemies = 0;
    public static int RescuedCritters = 0;
    public static int TrappedCritters = 0;
    public static int LostCritters = 0;
    public static bool FoundHiddenItem = false;
	
	
	public static int CurrentPrologueLevel = 0;
	public static int PrologueTacos = 0;
    public static int BonusTacosCollected = 0;
    public static int BonusTacosTotal = 0;
    public static int ButterfliesCollected = 0;
    
    /// <summary>
    /// Each lifetime statistic from here to LevelsReplayed is restored by LoadGameData and written
    /// by SaveGameData under an A_ key. ResetLevelStats leaves them alone.
    /// </summary>
    public static int WelkGuardsKOd = 0;
    public static int KOdByWelkGuard = 0;
    public static int ScientistsAlerted = 0;
    public static int ScientistsKOd = 0;
    public static int CagesOpened = 0;
    public static int CrittersSacrificed = 0;
    public static int CrittersRescued = 0;

    public static int KOdByOozePit = 0;
    public static int KOdByTCB = 0;
    public static int KOdByFirePit = 0;
    public static int GuardamatonsKOd = 0;
    public static int KOdByGuardamaton = 0;
    public static int KOdByLaserGrid = 0;
    public static int RampagePickupsCollected = 0;
    public static int GhostPickupsCollected = 0;
    public static int WelkHatPickupsCollected = 0;
    public static int FlashPickupsCollected = 0;
    public static int GaseousPickupsCollected = 0;
    public static int TotalPickupsCollected = 0;
    public static int AlarmsCanceledByPickups = 0;
    public static int EscapeAlertedGuardByPickup = 0;
    public static int SwitchesHit = 0;
    public static int KOdEnemiesWithTraps = 0;
    public static int KOdByTraps = 0;
    public static int TotalButterfliesCollected = 0;
    public static int LevelsReplayed = 0;
    
    public static int ChartBoostCounter = 0;

    /// <summary>
    /// Filled by BuildZoneLibrary with a single zone. Its Chapters list is indexed by
    /// CurrentChapter from 0 to 6.
    /// </summary>
    public static List<ZoneData> Zones;
    public static bool HasFailedChallenge;
    public static bool HasCompletedChallenge;
    public static Rect ChallengeStarTexture;

    /// <summary>
    /// Set by ActivateAlarm and ActivatePermalarm, and cleared by ResetLevelStats and at the end of
    /// AlarmSequence. AlarmSequence stops early once it is false. PermalarmSequence runs for as
    /// long as it stays true.
    /// </summary>
    public static bool Alarmed = false;

    public static AudioClip sStartMenu;
    public static AudioClip sSelectMenu;
    public static AudioClip sCoins;
    public static AudioClip sSuper;
    public static AudioClip sCompleteLevel;
    public static AudioClip sGirlLaugh1;
    public static AudioClip sGirlLaugh2;
    public static AudioClip sGirlLaugh3;
    public static AudioClip sOpenTrunk;
    public static AudioClip sOpenDoor;
    public static AudioClip sScientistFound;

    public static AudioClip sChapter0;
    public static AudioClip sChapter1;
    public static AudioClip sChapter2;
    public static AudioClip sChapter3;
    public static AudioClip sChapter4;
    public static AudioClip sChapter5;

    /// <summary>
    /// Created on demand by SetTheme as an AudioSource on this object. The other music methods
    /// check it for null because it is empty until the first SetTheme.
    /// </summary>
    [HideInInspector]
    public AudioSource ActiveTheme;

    /// <summary>
    /// Holds the clip that was playing before SetTheme last switched to a different clip.
    /// </summary>
    [HideInInspector]
    public AudioClip LastActiveTheme;

    private bool MouseDown;
    private bool MouseClicked;

    private static Dictionary<string, int> levelTable1;
    private static Dictionary<string, int> levelTable2;
    private static Dictionary<string, int> levelTable3;
    private static Dictionary<string, int> levelTable4;
    private static Dictionary<string, int> levelTable5;
    private static Dictionary<string, int> levelTable6;

    /// <summary>
    /// Order matters here. DontDestroyOnLoad keeps Game valid across every Application.LoadLevel.
    /// LoadGameData must run before BuildZoneLibrary and before anything reads LevelData.
    /// Initialized is set only after both have finished.
    /// </summary>
    void Awake()
    {
        Game = this;
        DontDestroyOnLoad(gameObject);
        PlayerPrefab = (GameObject)Resources.Load("Prefabs/Player");
        PlayerGHPrefab = (GameObject)Resources.Load("Prefabs/PlayerGH");
        PoofPrefab = (GameObject)Resources.Load("Effects/Poof");
        SmokePrefab = (GameObject)Resources.Load("Effects/Smoke");
        StaticSpherePrefab = (GameObject)Resources.Load("Effects/StaticSphere");
        SnowPrefab = (GameObject)Resources.Load("Effects/Snow");
        // Reflection walks every public static field and loads a clip for each field of type
        // AudioClip from the Resources path Sounds/<field name>. A missing asset leaves the field
        // null, and PlaySound skips null clips.
        foreach (System.Reflection.FieldInfo field in typeof(CritterEscape).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(null, Resources.Load("Sounds/" + field.Name, typeof(AudioClip)));
            }
        }
        LoadGameData();
        BuildZoneLibrary();
        // Computed once from the screen size at startup, so it does not follow later resolution
        // changes.
        InverseResolution = new Vector2(1f / Screen.width, 1f / Screen.height);
        Initialized = true;
    }

    void Start()
    {
        // The store callbacks are wired only if xmStoreSDK.instance already exists when Start
        // runs. If the instance appears later, none of the purchase handlers below receive events.
        if (xmStoreSDK.instance != null)
        {
            xmStoreSDK.instance.buyCharacter1Success += PurchaseCharacter1Success;
            xmStoreSDK.instance.buyCharacter2Success += PurchaseCharacter2Success;
            xmStoreSDK.instance.buyCharacter3Success += PurchaseCharacter3Success;
            xmStoreSDK.instance.buyCharacter4Success += PurchaseCharacter4Success;

            xmStoreSDK.instance.buyCrystal1Success += PurchaseCrystal1Success;
            xmStoreSDK.instance.buyCrystal2Success += PurchaseCrystal2Success;
            xmStoreSDK.instance.buyCrystal3Success += PurchaseCrystal3Success;


            xmStoreSDK.instance.buyCoin1Success += PurchaseCoin1Success;
            xmStoreSDK.instance.buyCoin2Success += PurchaseCoin2Success;
            xmStoreSDK.instance.buyCoin3Success += PurchaseCoin3Success;

            xmStoreSDK.instance.buyChapter2Success += PurchaseChapter2;
            xmStoreSDK.instance.buyChapter3Success += PurchaseChapter3;
            xmStoreSDK.instance.buyChapter4Success += PurchaseChapter4;
        }
    }

    /// <summary>
    /// Polls twice a second in an endless loop and copies a landscape device orientation to the
    /// screen. Portrait, face-up and unknown readings leave the screen orientation unchanged.
    /// </summary>
    IEnumerator CheckDeviceOrientation()
    {
        while (true)
        {
            if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
                Screen.orientation = ScreenOrientation.LandscapeRight;
            else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            yield return new WaitForSeconds(0.5f);
        }
    }

    public static void ResetLevelStats()
    {
        StoreMenu.ReturnToPauseMenu = false;

        // reset all level stats before beginning a new level
        TimesSeenByEnemies = 0;
        TimeLevelStarted = 0f;
        TimeLevelPaused = 0f;
        PickupsCollected = 0;
        TotalPickups = 0;
        EnemiesDefeated = 0;
        TotalEnemies = 0;
        RescuedCritters = 0;
        TrappedCritters = 0;
        LostCritters = 0;
		
		PrologueTacos = 0;
        BonusTacosCollected = 0;
        BonusTacosTotal = 0;

        DMagnitude = 0f;

        ButterfliesCollected = 0;

        // Each of these pickup classes keeps a static scid, and static fields survive scene loads.
        // So every scid is set back to zero and the GTacos list is emptied before the next level
        // starts.
        Pickup_Taco.scid = 0;
        ProTaco.scid = 0;
        BonusTaco.scid = 0;
        Pickup_Present.scid = 0;
        Pickup_TacoG.scid = 0;
        Pickup_TacoG.GTacos.Clear();
        LastBonusCrystalCollected = false;

        HasFailedChallenge = false;
        HasCompletedChallenge = false;

        FoundHiddenItem = false;

        GotNewAchievement = false;
        GotAchievement = false;
        UnlockedBonusLevel = false;
        UnlockedNewChapter = false;

        Alarmed = false;
    }

    // use UI_COMPONENT [string] to choose one UI overlay to cover up the others
    public static void DisplayMenu(string name)
    {
        // Asking for the menu that is already shown does nothing, so a menu cannot be rebuilt by
        // showing it again. To rebuild it, switch through another name first, for example "NONE".
        if (name != CurrentMenu)
        {
            // close current menu
            if (SpriteCamera.LayerNames.ContainsKey(CurrentMenu))
            {
                // Teardown happens only if the current name was registered when it was shown.
                // DisplayMenu never registers "NONE", so the first call at startup skips this
                // block. The order is: close the menu, clear the sprite layers and render list,
                // then destroy the component named after the menu.
                CloseMenu(CurrentMenu);
                SpriteCollection.RemoveLayers();
                SpriteCamera.RenderList.Clear();
                Destroy(Game.gameObject.GetComponent(CurrentMenu));
            }

            // set new menu
            CurrentMenu = name;

            // Passing "NONE" closes the current menu and leaves nothing shown.
            if (name != "NONE")
            {
                // The layer id returned by the menu's Setup is stored under its name, replacing
                // any earlier id, and pushed onto the render list. The component is then added by
                // type name through AddComponent(string), so each menu name must also be the name
                // of a component class.
                int layerId = SetupMenu(CurrentMenu);
                if (SpriteCamera.LayerNames.ContainsKey(name)){
                    SpriteCamera.LayerNames[name] = layerId;
                } else {
                    SpriteCamera.LayerNames.Add(name, layerId);
                }
                SpriteCamera.RenderList.Add(SpriteCamera.LayerNames[CurrentMenu]);
                Game.gameObject.AddComponent(CurrentMenu);
            }
        }
    }

    /// <summary>
    /// Names that match no case fall to the default branch, which builds the StartMenu layer and
    /// returns its id. Every branch assigns id, so the starting -1 is always replaced by a Setup
    /// result.
    /// </summary>
    public static int SetupMenu(string name)
    {
        int id = -1;

        switch (name)
        {
            case "StartMenu":
                id = StartMenu.Setup();
                break;
            case "AboutPage":
                id = AboutPage.Setup();
                break;
            case "ChapterSelect":
                id = ChapterSelect.Setup();
                break;
            case "LevelSelect":
                id = LevelSelect.Setup();
                break;
            case "PreLevelMenu":
                id = PreLevelMenu.Setup();
                break;
            case "PostLevelMenu":
                id = PostLevelMenu.Setup();
                break;
            case "PauseMenu":
                id = PauseMenu.Setup();
                break;
            case "HelpScreen":
                id = HelpScreen.Setup();
                break;
            case "HUD":
                id = HUD.Setup();
                break;
            case "LoadingScreen_Zalrizo":
                id = LoadingScreen_Zalrizo.Setup();
                break;
            case "LoadingScreen_TorlaNex":
                id = LoadingScreen_TorlaNex.Setup();
                break;
            case "PrologueHUD":
                id = PrologueHUD.Setup();
                break;
            case "MotionComic":
                id = MotionComic.Setup();
                break;
            case "PostBonusMenu":
                id = PostBonusMenu.Setup();
                break;
            case "MediaMenu":
                id = MediaMenu.Setup();
                break;
            case "MediaViewer":
                id = MediaViewer.Setup();
                break;
            case "SettingsMenu":
                id = SettingsMenu.Setup();
                break;
            case "MoreMuckMenu":
                id = MoreMuckMenu.Setup();
                break;
            case "PreLevelOfferMenu":
                id = PreLevelOfferMenu.Setup();
                break;
            case "StoreMenu":
                id = StoreMenu.Setup();
                break;
            case "CustomizationMenu":
                id = CustomizationMenu.Setup();
                break;
            case "SelectController":
                id = SelectController.Setup();
                break;
            default:
                id = StartMenu.Setup();
                break;
        }

        return id;
    }

    /// <summary>
    /// Unlike SetupMenu, an unknown name closes nothing here. Each name must match its SetupMenu
    /// case so that a menu shown by DisplayMenu can be torn down.
    /// </summary>
    public static void CloseMenu(string name)
    {
        switch (name)
        {
            case "StartMenu":
                StartMenu.Close();
                break;
            case "AboutPage":
                AboutPage.Close();
                break;
            case "ChapterSelect":
                ChapterSelect.Close();
                break;
            case "LevelSelect":
                LevelSelect.Close();
                break;
            case "PreLevelMenu":
                PreLevelMenu.Close();
                break;
            case "PostLevelMenu":
                PostLevelMenu.Close();
                break;
            case "PauseMenu":
                PauseMenu.Close();
                break;
            case "HelpScreen":
                HelpScreen.Close();
                break;
            case "HUD":
                HUD.Close();
                break;
            case "LoadingScreen_Zalrizo":
                LoadingScreen_Zalrizo.Close();
                break;
            case "LoadingScreen_TorlaNex":
                LoadingScreen_TorlaNex.Close();
                break;
            case "PrologueHUD":
                PrologueHUD.Close();
                break;
            case "MotionComic":
                MotionComic.Close();
                break;
            case "PostBonusMenu":
                PostBonusMenu.Close();
                break;
            case "MediaMenu":
                MediaMenu.Close();
                break;
            case "MediaViewer":
                MediaViewer.Close();
                break;
            case "SettingsMenu":
                SettingsMenu.Close();
                break;
            case "MoreMuckMenu":
                MoreMuckMenu.Close();
                break;
            case "PreLevelOfferMenu":
                PreLevelOfferMenu.Close();
                break;
            case "StoreMenu":
                StoreMenu.Close();
                break;
            case "CustomizationMenu":
                CustomizationMenu.Close();
                break;
            case "SelectController":
                SelectController.Close();
                break;
            default:
                break;
        }
    }

    // BEGIN ANALYTICS TRACKING

    public static void TrackEvent(string name)
    {
        Debug.Log("Close Store Event");
    }

    public static void TrackEvent(string name, int value){}

    public static void TrackEvent(string name, float value){}

    public static void TrackEvent(string name, bool repeatable){}

    public static void TrackEvent(string name, int value, bool repeatable){}

    public static void TrackEvent(string name, float value, bool repeatable){}

    // END ANALYTICS TRACKING

    // BEGIN PERSISTENT DATA

    public static void LoadGameData()
    {
        // RVWCTR starts at 0 and grows by one on each later call, so it counts the loads after the
        // first. Each key that follows gets a default only when it is absent, which writes a fresh
        // install's defaults to PlayerPrefs and keeps existing values.
        if (!PlayerPrefs.HasKey("RVWCTR"))
        {
            PlayerPrefs.SetInt("RVWCTR", 0);
        }
        else{
            int c = PlayerPrefs.GetInt("RVWCTR");
            PlayerPrefs.SetInt("RVWCTR",++c);
        }

        if (!PlayerPrefs.HasKey("RVWDON"))
        {
            PlayerPrefs.SetInt("RVWDON", 0);
        }
		
		if (!PlayerPrefs.HasKey("FLE_uniquePayingUser"))
        {
            PlayerPrefs.SetInt("FLE_uniquePayingUser", 0);
        }
		if (!PlayerPrefs.HasKey("FLE_completeTutorial"))
        {
            PlayerPrefs.SetInt("FLE_completeTutorial", 0);
        }
		if (!PlayerPrefs.HasKey("FLE_completeMuckLabs1"))
        {
            PlayerPrefs.SetInt("FLE_completeMuckLabs1", 0);
        }
		if (!PlayerPrefs.HasKey("FLE_completeMuckLabs2"))
        {
            PlayerPrefs.SetInt("FLE_completeMuckLabs2", 0);
        }
		if (!PlayerPrefs.HasKey("FLE_completeMuckLabs3"))
        {
            PlayerPrefs.SetInt("FLE_completeMuckLabs3", 0);
        }
		if (!PlayerPrefs.HasKey("FLE_completeTesting1"))
        {
            PlayerPrefs.SetInt("FLE_completeTesting1", 0);
        }
		if (!PlayerPrefs.HasKey("FLE_completeTesting2"))
        {
            PlayerPrefs.SetInt("FLE_completeTesting2", 0);
        }
		if (!PlayerPrefs.HasKey("FLE_completeCommand3"))
        {
            PlayerPrefs.SetInt("FLE_completeCommand3", 0);
        }
		if (!PlayerPrefs.HasKey("FLE_completeCommand1"))
        {
            PlayerPrefs.SetInt("FLE_completeCommand1", 0);
        }

        if (!PlayerPrefs.HasKey("FLE_completeCommand2"))
        {
            PlayerPrefs.SetInt("FLE_completeCommand2", 0);
        }
        if (!PlayerPrefs.HasKey("FLE_completeCommand3"))
        {
            PlayerPrefs.SetInt("FLE_completeCommand3", 0);
        }
        if (!PlayerPrefs.HasKey("GEAR"))
        {
            PlayerPrefs.SetInt("GEAR", 0);
        }
        if (!PlayerPrefs.HasKey("AP"))
        {
            PlayerPrefs.SetInt("AP", 0);
        }
        // AP and LPL are read on every load, unlike the LUMP block below. A fresh install starts
        // at CurrentLevel 1.
        AchievementPoints = PlayerPrefs.GetInt("AP");
        if (!PlayerPrefs.HasKey("LPL"))
        {
            PlayerPrefs.SetInt("LPL", 1);
        }
        CurrentLevel = PlayerPrefs.GetInt("LPL");
        if (!PlayerPrefs.HasKey("FFBC"))
        {
			PlayerPrefs.SetInt("FFBC", 0);
        }
		// FFBC and NWAD only ever move their flags to true. SaveGameData also only writes 1 for
		// them, so once set they stay set across saves.
		if(PlayerPrefs.GetInt("FFBC") == 1){
			HasObtainedFreeCrystalsFromFacebook = true;
		}
        if (!PlayerPrefs.HasKey("NWAD"))
        {
			PlayerPrefs.SetInt("NWAD", 0);
        }
		if(PlayerPrefs.GetInt("NWAD") == 1){
			NewAdsExist = true;
		}

        // SaveGameData writes these together, so LUMP stands for all of them.
        if (PlayerPrefs.HasKey("LUMP"))
        {
            PlayerCrystalsPurchased = PlayerPrefs.GetInt("LUMP");
            PlayerCrystalsSpent = PlayerPrefs.GetInt("LUMS");
            PlayerCrystalsEarned = PlayerPrefs.GetInt("LUME");
            // The array order must match the LHAT numbers in SaveGameData. LHAT 1 reads hats[0],
            // "Clown", and 12 reads "Winged". LHAT 0 leaves ActiveHat at "Basic", so the valid
            // range is 0 to 12.
            string[] hats = { "Clown", "Cowboy", "Fire", "Fruit", "Hazmat", "Headphones", "Kilowatt", "Nerd", "Ninja", "Tophat", "Viking", "Winged" };
            if (PlayerPrefs.GetInt("LHAT") > 0)
            {
                ActiveHat = hats[PlayerPrefs.GetInt("LHAT") - 1];
            }
            GHP1 = PlayerPrefs.GetInt("GHP1") == 1;
            GHP2 = PlayerPrefs.GetInt("GHP2") == 1;
            GHP3 = PlayerPrefs.GetInt("GHP3") == 1;
            IsMuted = PlayerPrefs.GetInt("MUTE") == 1;
            Setting_MusicEnabled = PlayerPrefs.GetInt("SEME") == 1;
            // Only JoystickFixed is restored. With SEAC at 0, ControlScheme keeps its startup
            // value whatever scheme was in use before.
            if (PlayerPrefs.GetInt("SEAC") == 1)
            {
                ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
            }
            WelkGuardsKOd = PlayerPrefs.GetInt("A_WGKO");
            KOdByWelkGuard = PlayerPrefs.GetInt("A_KOWG");
            ScientistsAlerted = PlayerPrefs.GetInt("A_SA");
            ScientistsKOd = PlayerPrefs.GetInt("A_SKO");
            CagesOpened = PlayerPrefs.GetInt("A_CO");
            CrittersSacrificed = PlayerPrefs.GetInt("A_CS");
            CrittersRescued = PlayerPrefs.GetInt("A_CR");
            KOdByOozePit = PlayerPrefs.GetInt("A_OPKO");
            KOdByTCB = PlayerPrefs.GetInt("A_TCBKO");
            KOdByFirePit = PlayerPrefs.GetInt("A_FPKO");
            GuardamatonsKOd = PlayerPrefs.GetInt("A_GKO");
            KOdByGuardamaton = PlayerPrefs.GetInt("A_KOG");
            KOdByLaserGrid = PlayerPrefs.GetInt("A_LGKO");
            RampagePickupsCollected = PlayerPrefs.GetInt("A_RPC");
            GhostPickupsCollected = PlayerPrefs.GetInt("A_GPC");
            WelkHatPickupsCollected = PlayerPrefs.GetInt("A_WHPC");
            FlashPickupsCollected = PlayerPrefs.GetInt("A_FPC");
            GaseousPickupsCollected = PlayerPrefs.GetInt("A_GASPC");
            TotalPickupsCollected = PlayerPrefs.GetInt("A_TPC");
            AlarmsCanceledByPickups = PlayerPrefs.GetInt("A_ACBP");
            EscapeAlertedGuardByPickup = PlayerPrefs.GetInt("A_EAGBP");
            SwitchesHit = PlayerPrefs.GetInt("A_SH");
            KOdEnemiesWithTraps = PlayerPrefs.GetInt("A_KOEWT");
            KOdByTraps = PlayerPrefs.GetInt("A_KOBT");
            TotalButterfliesCollected = PlayerPrefs.GetInt("A_BC");
            LevelsReplayed = PlayerPrefs.GetInt("A_LR");
            HasDisplayedPromoAd = PlayerPrefs.GetInt("IAPAD") == 1;
        }

        // FT is created only on the very first load. That load alone flags the help screen as
        // first play.
        if (!PlayerPrefs.HasKey("FT"))
        {
            PlayerPrefs.SetInt("FT", 1);
            HelpScreen.IsFirstPlay = true;
        }

        // The table is rebuilt from scratch on each call. Any in-memory progress that was not
        // saved is replaced by what PlayerPrefs holds.
        LevelData = new Dictionary<string, Dictionary<string, int>>();

        // load level data
        for (int i = 1; i <= FinalLevel; i++)
        {

            // Only level 1 starts unlocked on a fresh save. For i = 5 the keys are "L5L", "L5C"
            // and "L5A", and all three default to 0.
            if (!PlayerPrefs.HasKey("L" + i + "L"))
            {
                if (i == 1)
                {
                    PlayerPrefs.SetInt("L" + i + "L", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("L" + i + "L", 0);
                }
            }

            if (!PlayerPrefs.HasKey("L" + i + "C"))
            {
                PlayerPrefs.SetInt("L" + i + "C", 0);
            }
            if (!PlayerPrefs.HasKey("L" + i + "A"))
            {
                PlayerPrefs.SetInt("L" + i + "A", 0);
            }

            LevelData["L" + i] = new Dictionary<string, int>();
            LevelData["L" + i]["L"] = PlayerPrefs.GetInt("L" + i + "L");
            LevelData["L" + i]["C"] = PlayerPrefs.GetInt("L" + i + "C");
            LevelData["L" + i]["A"] = PlayerPrefs.GetInt("L" + i + "A");
        }

		// SaveGameData does nothing until this flag is set. Before the load, LevelData is null and
		// the statics hold defaults that would overwrite stored progress.
		DataLoadComplete = true;
    }

    public static void SaveGameData()
    {
        if (!DataLoadComplete)
        {
            return;
        }

        // Crystal totals are written as three separate keys. LoadGameData takes the presence of
        // LUMP to mean that every key written in this method exists.
        PlayerPrefs.SetInt("LUMP", PlayerCrystalsPurchased);
        PlayerPrefs.SetInt("LUMS", PlayerCrystalsSpent);
        PlayerPrefs.SetInt("LUME", PlayerCrystalsEarned);
        if(HasObtainedFreeCrystalsFromFacebook){
			PlayerPrefs.SetInt("FFBC", 1);
        }
		if(NewAdsExist){
			PlayerPrefs.SetInt("NWAD", 1);
		}

        // Hat names map to LHAT 1 to 12 in the same order as the hats array in LoadGameData. Any
        // other name, including "Basic", saves 0.
        switch (ActiveHat)
        {
            case "Clown":
                PlayerPrefs.SetInt("LHAT", 1);
                break;
            case "Cowboy":
                PlayerPrefs.SetInt("LHAT", 2);
                break;
            case "Fire":
                PlayerPrefs.SetInt("LHAT", 3);
                break;
            case "Fruit":
                PlayerPrefs.SetInt("LHAT", 4);
                break;
            case "Hazmat":
                PlayerPrefs.SetInt("LHAT", 5);
                break;
            case "Headphones":
                PlayerPrefs.SetInt("LHAT", 6);
                break;
            case "Kilowatt":
                PlayerPrefs.SetInt("LHAT", 7);
                break;
            case "Nerd":
                PlayerPrefs.SetInt("LHAT", 8);
                break;
            case "Ninja":
                PlayerPrefs.SetInt("LHAT", 9);
                break;
            case "Tophat":
                PlayerPrefs.SetInt("LHAT", 10);
                break;
            case "Viking":
                PlayerPrefs.SetInt("LHAT", 11);
                break;
            case "Winged":
                PlayerPrefs.SetInt("LHAT", 12);
                break;
            default:
                PlayerPrefs.SetInt("LHAT", 0);
                break;
        }

        if (GHP1)
        {
            PlayerPrefs.SetInt("GHP1", 1);
        }
        else
        {
            PlayerPrefs.SetInt("GHP1", 0);
        }
        if (GHP2)
        {
            PlayerPrefs.SetInt("GHP2", 1);
        }
        else
        {
            PlayerPrefs.SetInt("GHP2", 0);
        }
        if (GHP3)
        {
            PlayerPrefs.SetInt("GHP3", 1);
        }
        else
        {
            PlayerPrefs.SetInt("GHP3", 0);
        }

        if (IsMuted)
        {
            PlayerPrefs.SetInt("MUTE", 1);
        }
        else
        {
            PlayerPrefs.SetInt("MUTE", 0);
        }

        if (Setting_MusicEnabled)
        {
            PlayerPrefs.SetInt("SEME", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SEME", 0);
        }

        // Only the JoystickFixed choice survives a save. The DPad, path-drawing and loose schemes
        // all store 0.
        if (ControlScheme == CritterEscape.ControlSchemes.JoystickFixed)
        {
            PlayerPrefs.SetInt("SEAC", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SEAC", 0);
        }

        PlayerPrefs.SetInt("A_WGKO", WelkGuardsKOd);
        PlayerPrefs.SetInt("A_KOWG", KOdByWelkGuard);
        PlayerPrefs.SetInt("A_SA", ScientistsAlerted);
        PlayerPrefs.SetInt("A_SKO", ScientistsKOd);
        PlayerPrefs.SetInt("A_CO", CagesOpened);
        PlayerPrefs.SetInt("A_CS", CrittersSacrificed);
        PlayerPrefs.SetInt("A_CR", CrittersRescued);
        PlayerPrefs.SetInt("A_OPKO", KOdByOozePit);
        PlayerPrefs.SetInt("A_TCBKO", KOdByTCB);
        PlayerPrefs.SetInt("A_FPKO", KOdByFirePit);
        PlayerPrefs.SetInt("A_GKO", GuardamatonsKOd);
        PlayerPrefs.SetInt("A_KOG", KOdByGuardamaton);
        PlayerPrefs.SetInt("A_LGKO", KOdByLaserGrid);
        PlayerPrefs.SetInt("A_RPC", RampagePickupsCollected);
        PlayerPrefs.SetInt("A_GPC", GhostPickupsCollected);
        PlayerPrefs.SetInt("A_WHPC", WelkHatPickupsCollected);
        PlayerPrefs.SetInt("A_FPC", FlashPickupsCollected);
        PlayerPrefs.SetInt("A_GASPC", GaseousPickupsCollected);
        PlayerPrefs.SetInt("A_TPC", TotalPickupsCollected);
        PlayerPrefs.SetInt("A_ACBP", AlarmsCanceledByPickups);
        PlayerPrefs.SetInt("A_EAGBP", EscapeAlertedGuardByPickup);
        PlayerPrefs.SetInt("A_SH", SwitchesHit);
        PlayerPrefs.SetInt("A_KOEWT", KOdEnemiesWithTraps);
        PlayerPrefs.SetInt("A_KOBT", KOdByTraps);
        PlayerPrefs.SetInt("A_BC", TotalButterfliesCollected);
        PlayerPrefs.SetInt("A_LR", LevelsReplayed);

        PlayerPrefs.SetInt("AP", AchievementPoints);
        PlayerPrefs.SetInt("LPL", CurrentLevel);

        if (HasDisplayedPromoAd)
        {
            PlayerPrefs.SetInt("IAPAD", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IAPAD", 0);
        }



        // Writes all three values for every level from 1 to FinalLevel. Each "L" + i entry must
        // already exist in LevelData; LoadGameData creates every one of them.
        for (int i = 1; i <= FinalLevel; i++)
        {
            PlayerPrefs.SetInt("L" + i + "L", LevelData["L" + i]["L"]);
            PlayerPrefs.SetInt("L" + i + "C", LevelData["L" + i]["C"]);
            PlayerPrefs.SetInt("L" + i + "A", LevelData["L" + i]["A"]);
        }
    }

    public static void AddLumins(int amt)
    {
        // Adds directly to the purchased total, so a negative amt lowers it. The PlayerCrystals
        // getter still reports no less than 0.
        PlayerCrystalsPurchased += amt;
        if (amt < 0)
        {
            amt = 0;
        }
    }

    // END PERSISTENT DATA

    // BEGIN MUSIC & SOUND

    // set game theme
    public static void SetTheme(AudioClip clip)
    {
        // The AudioSource is created on first use. A null clip, or the clip already loaded, keeps
        // the current clip. Otherwise the old clip is remembered in LastActiveTheme and the new
        // one starts.
        if (Game.ActiveTheme == null)
        {
            Game.ActiveTheme = Game.gameObject.AddComponent<AudioSource>();
        }

        if (Game.ActiveTheme != null)
        {
            if (clip != Game.ActiveTheme.clip && clip != null)
            {
                Game.LastActiveTheme = Game.ActiveTheme.clip;
                Game.ActiveTheme.clip = clip;
                Game.ActiveTheme.Play();
            }

            Game.ActiveTheme.loop = true;

            // Volume comes from the musicvolume preference, not from IsMuted or
            // Setting_MusicEnabled. A value of 1 gives 0.4 while an xmGameUI instance exists and 1
            // otherwise. Any other value, including a missing key read as 0, gives silence.
            if (PlayerPrefs.GetInt("musicvolume") == 1)
            {
                if (xmGameUI.instance != null)
                {
                    Game.ActiveTheme.volume = 0.4f;
                }
                else
                {
                    Game.ActiveTheme.volume = 1f;
                }
            }
            else
            {
                Game.ActiveTheme.volume = 0f;
            }

            Game.ActiveTheme.Play();
        }
    }

    public static void StopTheme()
    {
    }

    public static void SetThemeToBase()
    {
		
		// Chapters 0 to 5 each have a theme clip. Any other selectChapterNum, such as 6, leaves
		// the current music as it is.
		switch(xmGameData.selectChapterNum){
		    case 0:
		        SetTheme(sChapter0);
		        break;
		    case 1:
		        SetTheme(sChapter1);
		        break;
		    case 2:
		        SetTheme(sChapter2);
		        break;
		    case 3:
		        SetTheme(sChapter3);
		        break;
		    case 4:
		        SetTheme(sChapter4);
		        break;
            case 5:
                SetTheme(sChapter5);
                break;
		}
    }

    public static void ToggleMusic()
    {
        // StoredMusicVolume doubles as the toggle state: 0 means the next call mutes, and anything
        // else means it restores. If the theme is already at volume 0 when muting, 0 is stored, so
        // the following call mutes again instead of restoring.
        if (StoredMusicVolume == 0f)
        {
            // done muting
            if (Game.ActiveTheme != null)
            {
                StoredMusicVolume = Game.ActiveTheme.volume;
                Game.ActiveTheme.volume = 0f;
            }
        }
        else
        {
            // set it to what it was
            if (Game.ActiveTheme != null)
            {
                Game.ActiveTheme.volume = StoredMusicVolume;
            }
            StoredMusicVolume = 0f;
        }
    }

    public static void DisableMusic()
    {
        // Sets the volume directly without touching StoredMusicVolume, so a later ToggleMusic has
        // no record of this change.
        if (Game.ActiveTheme != null)
        {
            Game.ActiveTheme.volume = 0f;
        }
    }

    public static void EnableMusic()
    {
        if (Game.ActiveTheme != null)
        {
            // Always restores full volume 1, even where SetTheme would have chosen 0.4.
            Game.ActiveTheme.volume = 1f;
        }
    }

    public static void PlaySound(AudioClip clip, Vector3 pos)
    {
        // Muting blocks only these one-shot sounds, not the theme. PlayClipAtPoint creates a
        // temporary source at pos that is removed when the clip finishes.
        if (!IsMuted)
        {
            if (clip!= null)
            {
                AudioSource.PlayClipAtPoint(clip, pos);
            }
        }
    }

    public static void PlaySound(AudioClip clip, Vector3 pos, float volume)
    {
        if (!IsMuted)
        {
            if (clip != null)
            {
                AudioSource.PlayClipAtPoint(clip, pos, volume);
            }
        }
    }

    // END MUSIC & SOUND


    // BEGIN GENERAL METHODS

    public static void SimulateFirstPlay()
    {
        HelpScreen.IsFirstPlay = true;
    	DisplayMenu("LoadingScreen_TorlaNex");
    }

    public static void SetDpadFocus()
    {
        // With a 960 by 640 screen and AspectMod (1, 1), DPadLeft gives (150, 490) and DPadRight
        // gives (810, 490). The other schemes leave DFocus holding whatever was last set.
        if (ControlScheme == CritterEscape.ControlSchemes.DPadLeft)
        {
            DFocus = new Vector2(150f * GUIAtlas.AspectMod.x, Screen.height - (150f * GUIAtlas.AspectMod.y));
        }
        else if (ControlScheme == CritterEscape.ControlSchemes.DPadRight)
        {
            DFocus = new Vector2(Screen.width - (150f * GUIAtlas.AspectMod.x), Screen.height - (150f * GUIAtlas.AspectMod.y));
        }
    }

    public static void ResetLuminCounts()
    {
        // Sets spent equal to purchased, so the balance becomes just the earned total. For
        // example, purchased 100, earned 30 and spent 50 becomes spent 100 and a balance of 30.
        // LUMS is written at once; the other keys are written on the next save.
        PlayerPrefs.SetInt("LUMS", PlayerCrystalsPurchased);
        PlayerCrystalsSpent = PlayerCrystalsPurchased;
    }

    public static void ResetSavedChallengeData()
    {
        // Clears both the score and the unlock flag for every level, level 1 included, and leaves
        // C unchanged. The change stays in memory until SaveGameData runs.
        for (int i = 1; i <= FinalLevel; i++)
        {
            LevelData["L" + i]["A"] = 0;
            LevelData["L" + i]["L"] = 0;
        }
    }

    public static void SetTestSavedChallengeData()
    {
        // this is for testing the challenge pack.
        ResetSavedChallengeData();

        // Levels 2 to 18 get a score of 1 while every level stays locked, so GetAchievementCount
        // then returns 17.
        for (int i = 2; i <= 18; i++)
        {
            LevelData["L" + i]["A"] = 1;
        }
    }

    public static void UnlockAllLevelData()
	{
		// Only raises the flag; the unlock values in LevelData are left unchanged.
		AllLevelsArePlayable = true;
	}

    public static void ResetAllSavedData()
    {
        // Level progress is reset in memory only and reaches PlayerPrefs on the next SaveGameData.
        // The HAT, LHAT, CHP and MC keys below are written at once. Crystal totals and lifetime
        // statistics are not touched.
        for (int i = 1; i <= FinalLevel; i++)
        {
            if (i == 1)
            {
                LevelData["L" + i]["L"] = 1;
            }
            else
            {
                LevelData["L" + i]["L"] = 0;
            }

            LevelData["L" + i]["C"] = 0;
            LevelData["L" + i]["A"] = 0;
            
        }
        HelpScreen.IsFirstPlay = true;

        PlayerPrefs.SetInt("HAT1", 0);
        PlayerPrefs.SetInt("HAT2", 0);
        PlayerPrefs.SetInt("HAT3", 0);
        PlayerPrefs.SetInt("HAT4", 0);
        PlayerPrefs.SetInt("HAT5", 0);
        PlayerPrefs.SetInt("HAT6", 0);
        PlayerPrefs.SetInt("HAT7", 0);
        PlayerPrefs.SetInt("HAT8", 0);
        PlayerPrefs.SetInt("HAT9", 0);
        PlayerPrefs.SetInt("HAT10", 0);
        PlayerPrefs.SetInt("HAT11", 0);
        PlayerPrefs.SetInt("HAT12", 0);

        PlayerPrefs.SetInt("LHAT", 0);

        PlayerPrefs.SetInt("CHP2", 0);
        PlayerPrefs.SetInt("CHP3", 0);
        PlayerPrefs.SetInt("MC1", 0);
        PlayerPrefs.SetInt("MC2", 0);
        PlayerPrefs.SetInt("MC3", 0);
        PlayerPrefs.SetInt("MC4", 0);
        PlayerPrefs.SetInt("MC5", 0);
        PlayerPrefs.SetInt("MC6", 0);
        PlayerPrefs.SetInt("MC7", 0);
        PlayerPrefs.SetInt("MC8", 0);
        PlayerPrefs.SetInt("MC9", 0);
        PlayerPrefs.SetInt("MC10", 0);
        PlayerPrefs.SetInt("MC11", 0);
        PlayerPrefs.SetInt("MC12", 0);

        GHP1 = false;
        GHP2 = false;
        GHP3 = false;
    }

    public static void SetGameTimeScale(float v)
    {
        // Values at or below 0.01, including zero and negatives, are raised to 0.01, so this never
        // fully stops time. For example, 0.5 passes through unchanged while 0 becomes 0.01.
        if (v <= 0.01f)
        {
            v = 0.01f;
        }
        GameTimeScale = v;
        Time.timeScale = v;
    }

    // END GENERAL METHODS


    // BEGIN LEVEL HANDLING METHODS

    public static void ReloadLevel()
    {
        // Player must be set, because its MightyMuckActive flag is read below. The scene reloaded
        // is whichever one is loaded at the moment of the call.
        Debug.Log("Reloading Level");
        LevelsRestartedThisSession++;
        DisableAlarm();
        if (ActiveLevelScript != null)
        {
            // OnLevelUnload is sent with DontRequireReceiver, so a level script without that
            // method is not an error.
            ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
        }

        // Don't play the pre-level music if you're just reloading the level.
        if (Player.MightyMuckActive)
        {
            LastTheme = string.Empty;
        }
        else
        {
            LastTheme = "RESUME";
        }

        // The time scale is forced back to 1 before the scene change, which undoes any pause or
        // earlier SetGameTimeScale value. GameTimeScale itself is left as it was.
        Time.timeScale = 1f;

        // Stats are reset before saving. Per-level counters are not part of the save, but lifetime
        // counters and LevelData are.
        ResetLevelStats();
        SaveGameData();
        Application.LoadLevel(Application.loadedLevel);
    }
	
    public static void ReturnToStartMenu()
    {
        // Saves twice, through SaveGameData for the PlayerPrefs keys and through
        // xmGameData.SaveLevelData, then loads the Menu scene rather than MainMenu.
        DisableAlarm();
		if(ActiveLevelScript != null)
        {
            ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
        }
        LastTheme = null;

        Time.timeScale = 1f;

        ResetLevelStats();
        SaveGameData();
        xmGameData.SaveLevelData();
        Application.LoadLevel("Menu");
    }

    public static void ReturnToLevelSelect()
    {
        DisableAlarm();
        if (ActiveLevelScript != null)
        {
            ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
        }
        LastTheme = null;

        Time.timeScale = 1f;
        
        ResetLevelStats();
        SaveGameData();

        // DefaultMenu is the only difference between this method and ReturnToChapterSelect.
        DefaultMenu = "LevelSelect";
        Application.LoadLevel("MainMenu");
    }

    public static void ReturnToChapterSelect()
    {
        DisableAlarm();
        if (ActiveLevelScript != null)
        {
            ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
        }
        LastTheme = null;

        Time.timeScale = 1f;

        ResetLevelStats();
        SaveGameData();

        DefaultMenu = "ChapterSelect";
        Application.LoadLevel("MainMenu");
    }

    public static void LoadLevel(int LevelNumber)
    {
		// Only numbers 1..FinalLevel get through.
		if(LevelNumber > 0 && LevelNumber <= FinalLevel)
        {
			// Stats are reset and LPL is written before the chapter branch. So even the chapter 6
			// branch, which loads nothing, still changes CurrentLevel and the saved last level.
			ResetLevelStats();
			CurrentLevel = LevelNumber;

			PlayerPrefs.SetInt("LPL",CurrentLevel);

            IsPreLevel = false;
            if (CurrentChapter == 5)
            {
                int sceneLevel = 0;
                // bonus level
                if(CurrentLevel < 144)
                {
                    // In the bonus chapter the scene number is shifted from the level number.
                    // Level 133 loads Level109 and level 143 loads Level119. From 144 up the shift
                    // is +19, so level 144 loads Level163.
                    sceneLevel = CurrentLevel - 24;
                }
                else
                {
                    sceneLevel = CurrentLevel + 19;
                }

                Debug.Log("Loading Level:  CurrentLevel[" + CurrentLevel + "]   Scene[Level" + sceneLevel + "]");
                Application.LoadLevel("Level" + sceneLevel);
            }
			else if(CurrentChapter == 6) // TUTORIAL
			{
			}
            else
            {
                Debug.Log("CurrentLevel:" + CurrentLevel);
                // GetAdjustedIndex turns CurrentLevel into a position in the chapter's list. For
                // example, level 40 in chapter 2 gives 39 % 36 = 3, the entry built with index 39.
                int i = GetAdjustedIndex();
                LevelData level = Zones[CurrentZone].Chapters[CurrentChapter].Levels[i];
                // A pre-level display is requested only for a level that has a FirstTimeDisplay
                // and has never been completed, meaning its C is still 0.
                if (level.FirstTimeDisplay != null && LevelData["L" + CurrentLevel]["C"] == 0)
                {
                    IsPreLevel = true;
                }

                // Levels 109 and up clear LevelNeedsTransition. Nothing in this method sets it
                // back to true for lower levels.
                if (CurrentLevel >= 109)
                {
                    LevelNeedsTransition = false;
                }

				// The scene name comes from selectLevelNum, so it is "Level" + CurrentLevel, for
				// example Level40.
				xmGameData.selectChapterNum = CurrentChapter;
				xmGameData.selectLevelNum = CurrentLevel;
                Application.LoadLevel("Level" + xmGameData.selectLevelNum);
            }
        }
    }

    public static int GetSceneIndexForLevel(int lvl)
    {
        // Levels up to 108 map to themselves. Higher levels add 31, so 109 maps to 140 and 147
        // maps to 178.
        int globalIndex = lvl;
        if (lvl > 108)
        {
            globalIndex = lvl + 31;
        }

        return globalIndex;
    }

    public static void NextLevel()
    {
        // adjustedLevel is the new level's offset from the start of the current chapter's block of
        // 36, and a value of 1 means the finished level was the last of the chapter. For example,
        // finishing level 36 in chapter 1 gives 37 - 36 = 1, so the chapter advances and chapter
        // select opens instead of the next level.
        CurrentLevel++;
        int adjustedLevel = CurrentLevel - (CurrentChapter * 36);
		
		// Up to level 133 the chapter rules apply, and 133 itself counts as a chapter boundary.
		// Beyond 133, a level is loaded only if its L flag is already 1. Otherwise CurrentLevel
		// goes back to 1 and level select opens.
		if(CurrentLevel <= 133)
		{
			if (adjustedLevel == 1 || CurrentLevel == 133 )
	        {
	            // Finishing level 132 in chapter 4 reaches 133, which moves to chapter 5. The
	            // formula below then sets CurrentLevel to 1 + 4 * 36 = 145.
	            CurrentChapter++;
	            // Moves to the first level of the next block. For example, chapter 2 gives 1 + 36
	            // = 37.
	            CurrentLevel = 1 + ((CurrentChapter - 1) * 36);
	            ReturnToChapterSelect();
	        }
	        else
	        {
	            // The next level is unlocked in memory before it loads. The unlock is persisted on
	            // the next SaveGameData.
	            LevelData["L" + CurrentLevel]["L"] = 1;
	            LoadLevel(CurrentLevel);
	        }
		}
		else if(LevelData.ContainsKey("L" + CurrentLevel) && LevelData["L" + CurrentLevel]["L"] == 1)
        {
            LoadLevel(CurrentLevel);
        }
		else
        {
            CurrentLevel = 1;
            ReturnToLevelSelect();
        }

    }
	
    public static void PrologueLevelCompleted()
    {
        // While CurrentPrologueLevel is below 3, the game fades into the next round. From 3 on,
        // TrainingNum is set and the Loading scene opens asynchronously with loadTo "Level1",
        // chapter 1 level 1.
        Debug.Log("Prologue Level Completed!");
        DisableAlarm();
        ResetLevelStats();

        if (ActiveLevelScript != null)
        {
            ActiveLevelScript.SendMessage("OnLevelComplete", SendMessageOptions.DontRequireReceiver);
        }

        if (CurrentPrologueLevel < 3)
        {
            FadeToFunction("NextPrologueLevel");
        }
        else
        {
			PlayerPrefs.SetInt("TrainingNum",1);
			xmGameData.selectChapterNum = 1;
			xmGameData.selectLevelNum = 1;
			xmtransLoading.loadTo = "Level" + xmGameData.selectLevelNum.ToString();
			Application.LoadLevelAsync("Loading");
			
        }
    }
	
    public static void NextPrologueLevel()
    {
        // Each round reloads the same scene, Level + PrologueLevelId. Only CurrentPrologueLevel,
        // incremented here, changes between rounds, and LPL is written with the unchanged
        // CurrentLevel.
        DisableAlarm();

        if (ActiveLevelScript != null)
        {
            ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
        }
		
        CurrentPrologueLevel++;
		PrologueTacos = 0;
        LastTheme = "RESUME";
        Time.timeScale = 1f;

        ResetLevelStats();

        PlayerPrefs.SetInt("LPL", CurrentLevel);
        Application.LoadLevel("Level"+PrologueLevelId);
    }
    
    public static void ReloadPrologueLevel()
    {
		// Works like NextPrologueLevel except that CurrentPrologueLevel is kept, so the same round
		// restarts.
		DisableAlarm();
		
        if (ActiveLevelScript != null)
        {
            ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
        }
        TrackEvent("Levels Reset", true);
		
		PrologueTacos = 0;
        LastTheme = "RESUME";
        Time.timeScale = 1f;

        ResetLevelStats();

        PlayerPrefs.SetInt("LPL", CurrentLevel);
        Application.LoadLevel("Level"+PrologueLevelId);
    }
	
    public static void LevelCompleted()
    {
        Debug.Log("CE_LevelCompleted");
        // The GameplayEnded guard makes completion count only once. xmGameUI.instance must exist
        // here, and chapter 5 runs the ShowEnd2 coroutine instead of ShowEnd. Scoring is not done
        // in this method; CheckForAchievement does it.
        if (!GameplayEnded)
        {
            Debug.Log("Level Completed called");
            LevelsCompletedThisSession += 1;
            Debug.Log("Gameplay was active");

            GameplayEnded = true;
            GameplayActive = false;
            if(xmGameData.selectChapterNum != 5)
			xmGameUI.instance.StartCoroutine("ShowEnd");
			else xmGameUI.instance.StartCoroutine("ShowEnd2");
        }
    }

    public static void LevelFailed()
    {
        // Guarded the same way as LevelCompleted. The level script hears OnLevelFailed before the
        // fade, and the reload runs in FadeToFunctionRoutine once the fade has finished.
        if (!GameplayEnded)
        {
            LevelsFailedThisSession += 1;

            GameplayEnded = true;
            GameplayActive = false;

            DisableAlarm();

            if (ActiveLevelScript != null)
            {
                ActiveLevelScript.SendMessage("OnLevelFailed", SendMessageOptions.DontRequireReceiver);
            }
            FadeToFunction("ReloadLevel");
        }
    }

    public static void CheckForAchievement()
    {
        UnlockedBonusLevel = false;
        UnlockedNewChapter = false;

        // The score starts at 1 for finishing, gains 1 for meeting the level's challenge and 1 for
        // finding the hidden item, so it ranges from 1 to 3. The catalogue entry is found through
        // GetAdjustedIndex, so CurrentZone, CurrentChapter and CurrentLevel must match.
        int Achieved = 1;

        int i = GetAdjustedIndex();
        LevelData level = Zones[CurrentZone].Chapters[CurrentChapter].Levels[i];

        switch (level.Challenge)
        {
            // Greedy passes once the pickups collected reach the level total. A level with no
            // pickups passes automatically, because 0 >= 0.
            case ChallengeTypes.Greedy:
                // GREEDY CHALLENGE - Collect all pickups 
                if (PickupsCollected >= TotalPickups)
                {
                    Achieved += 1;
                }
                break;
            case ChallengeTypes.Sneaky:
                // SNEAKY CHALLENGE - Don't get detected
                if (TimesSeenByEnemies == 0)
                {
                    Achieved += 1;
                }
                break;
            // Elapsed time is Time.time minus the start time and the total paused time. For
            // example, starting at 10, pausing for 5 and finishing at 30 gives 15 seconds, which
            // fails a 13-second limit and passes a 16-second one.
            case ChallengeTypes.Speedy:
                // SPEEDY CHALLENGE - Complete the level before a time requirement
                if ((Time.time - (TimeLevelStarted + TimeLevelPaused)) < level.SpeedyTime)
                {
                    Achieved += 1;
                }
                break;
            // Bully and Clever use the same test. In a level with no enemies both counts are 0, so
            // the point is given.
            case ChallengeTypes.Bully:
                // BULLY CHALLENGE - Knock out all enemies
                if (EnemiesDefeated == TotalEnemies)
                {
                    Achieved += 1;
                }
                break;
            case ChallengeTypes.Risky:
                // RISKY CHALLENGE - Complete without using any pickups
                if (PickupsCollected == 0)
                {
                    Achieved += 1;
                }
                break;
            // netRescued is rescues minus losses. Only a positive value is added to the lifetime
            // CrittersRescued, and the point needs it to equal TrappedCritters exactly. For
            // example, rescuing 3 and losing 1 with 2 trapped gives 2 and passes.
            case ChallengeTypes.Heroic:
                // HEROIC CHALLENGE - Save all creatures
                int netRescued = RescuedCritters - LostCritters;
                if (netRescued > 0)
                {
                    if (netRescued == TrappedCritters)
                    {
                        Achieved += 1;
                    }
                    CrittersRescued += netRescued;
                    AchievementsManager.CheckForAchievement("CrittersRescued", CrittersRescued);
                }
                break;
            // Showoff counts sightings, not distinct enemies. Being seen three times by one guard
            // passes a level with three enemies.
            case ChallengeTypes.Showoff:
                // SHOWOFF CHALLENGE - Alert all enemies
                if (TimesSeenByEnemies >= TotalEnemies)
                {
                    Achieved += 1;
                }
                break;
            case ChallengeTypes.Clever:
                // CLEVER CHALLENGE - Avoid or Defeat all Enemies
                if (EnemiesDefeated == TotalEnemies)
                {
                    Achieved += 1;

                }
                break;
        }

        ChapterData chap = Zones[CurrentZone].Chapters[CurrentChapter];
        if (Achieved > 1)
        {
            GotAchievement = true;
            // Chapter indexes are compared as strings. Chapters 0, 5 and 6 send no tracking events
            // here but still score.
            if (chap.Index.ToString() != "5" && chap.Index.ToString() != "0" && chap.Index.ToString() != "6")
            {
                TrackEvent("Challenges Completed", false);
            }
        }

        if (FoundHiddenItem)
        {
            Achieved += 1;
            if (chap.Index.ToString() != "5" && chap.Index.ToString() != "0" && chap.Index.ToString() != "6")
            {
                TrackEvent("Crystals Found", false);
            }
        }

        // Only a higher score replaces the stored one, so replaying with a worse result keeps the
        // best.
        if (LevelData["L" + CurrentLevel]["A"] < Achieved)
        {
            LevelData["L" + CurrentLevel]["A"] = Achieved;
        }


        int firstLockedBonus = 0;
        // Scans levels 133 to 146 for the first one that is locked. The j found there needs 25 * j
        // total points and unlocks level j + 132. Level 147 is outside this scan.
        for (int j = 1; j < 15; j++)
        {
            if (LevelData["L" + (j + 132).ToString()]["L"] == 0)
            {
                // If all fourteen are unlocked, firstLockedBonus stays 0. The threshold 25 * 0 is
                // then 0, so the check below always passes and sets L132.
                firstLockedBonus = j;
                break;
            }
        }

        // The total includes the score written just above, so an improvement on this level can
        // unlock a bonus level at once.
        int completionCount = GetAchievementCount();
        // Each bonus step needs 25 more points. For example, firstLockedBonus 2 needs 50 and
        // unlocks L134.
        if (completionCount >= 25 * firstLockedBonus)
        {
            int bonusLevel = firstLockedBonus + 132;
            UnlockedBonusLevel = true;
            LevelData["L" + bonusLevel.ToString()]["L"] = 1;
        }

        // Reaching 36 and then 72 total points sets the L flag on levels 36 and 72. UC1 and UC2
        // limit UnlockedNewChapter to the first time each threshold is passed, and
        // ResetAllSavedData does not clear them.
        if (completionCount >= 36 && LevelData["L" + 36]["L"] == 0)
        {
            LevelData["L" + 36]["L"] = 1;
            if (PlayerPrefs.GetInt("UC1") == 0)
            {
                PlayerPrefs.SetInt("UC1", 1);
                UnlockedNewChapter = true;
            }
        }
        if (completionCount >= 72 && LevelData["L" + 72]["L"] == 0)
        {
            LevelData["L" + 72]["L"] = 1;
            if (PlayerPrefs.GetInt("UC2") == 0)
            {
                PlayerPrefs.SetInt("UC2", 1);
                UnlockedNewChapter = true;
            }
        }

    }

    public static int GetAchievementCount()
    {
        // Sums A over every level. With 147 levels at up to 3 points each, the maximum is 441.
        int c = 0;
        foreach (KeyValuePair<string, Dictionary<string, int>> pair in LevelData)
        {
            c += pair.Value["A"];
        }
        return c;
    }

    public static int GetCompletedCount()
    {
        // Sums the L values, not C. With values of 0 or 1, it counts the levels whose L flag is
        // set.
        int c = 0;

        foreach (KeyValuePair<string, Dictionary<string, int>> pair in LevelData)
        {
            c += pair.Value["L"];
        }

        return c;
    }

    public static void LoadTallyScreen()
    {
        // Scores the level before loading InterLevel. The bonus variant below skips
        // CheckForAchievement because the BonusTallyScreen case in FadeToFunctionRoutine writes C
        // and A directly.
        IsPreLevel = false;
        IsBonus = false;
        CheckForAchievement();
        Application.LoadLevel("InterLevel");
    }

    public static void LoadBonusTallyScreen()
    {
        IsPreLevel = false;
        IsBonus = true;
        Application.LoadLevel("InterLevel");
    }
	
	public static void LoadCutScene(string cutscene)
	{
        CutsceneToLoad = cutscene;
		// The cutscene name is kept in a static field, which persists across
		// Application.LoadLevel, so it is still set when CutsceneLoader runs.
		Application.LoadLevel("CutsceneLoader");
	}

    public static void FadeToFunction(string functionToCall)
    {
        // Routes through Game because a coroutine needs a component to run on. The name is matched
        // against the switch in FadeToFunctionRoutine, and an unmatched name simply ends after the
        // fade.
        Game.StartCoroutine(Game.FadeToFunctionRoutine(functionToCall));
    }
	
	public IEnumerator FadeToFunctionRoutine(string functionToCall)
	{
        // Clearing LevelFadeIn starts the fade out. The loop then waits frame by frame until
        // LevelFadeAlpha is at least 1, so if the alpha never gets there the chosen action never
        // runs.
        LevelFadeIn = false;

        while (LevelFadeAlpha < 1.0f)
        {
            yield return new WaitForEndOfFrame();
        }

        switch (functionToCall)
        {
            // Level1 and NextLevel wait 3 seconds after the fade. ReloadLevel and
            // NextPrologueLevel wait 2 seconds only when the player has died.
            case "Level1":
                yield return new WaitForSeconds(3f);
                LoadLevel(1);
                break;
            case "ReloadLevel":
                if (Player.HasDied)
                {
                    yield return new WaitForSeconds(2f);
                }
                ReloadLevel();
                break;
            case "NextLevel":
                yield return new WaitForSeconds(3f);
                NextLevel();
                break;
            // TallyScreen and PrologueCutscene only wait; neither case changes the scene.
            case "TallyScreen":
			        Debug.Log("by syletor Fading to tally");
			        yield return null;
                break;
            case "BonusTallyScreen":
                yield return null;
            
                if (ActiveLevelScript != null)
                {
                    ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
                    ActiveLevelScript.SendMessage("OnLevelComplete", SendMessageOptions.DontRequireReceiver);
                }

                // A bonus level's C and A are set to 1 outright, replacing any higher A from an
                // earlier run. Both are saved before the tally scene loads.
                LevelData[("L" + CurrentLevel)]["C"] = 1;
                LevelData[("L" + CurrentLevel)]["A"] = 1;
                SaveGameData();

                if (Game.ActiveTheme != null)
                {
                    Game.ActiveTheme.volume = 0f;
                }
                LoadBonusTallyScreen();
                break;
            case "NextPrologueLevel":
                if (Player.HasDied)
                {
                    yield return new WaitForSeconds(2f);
                }
                NextPrologueLevel();
                break;
            case "PrologueCutscene":
                yield return new WaitForSeconds(2f);
                break;
        }
	}

    public static void ActivateAlarm()
    {
        // ActiveLevelScript must be set, because SendMessage is called on it with no null check.
        // AlarmSequence is started on Game by its method name, so that name must not change.
        TimeAlarmActive = Time.time;

        Alarmed = true;
        ActiveLevelScript.SendMessage("OnAlarmActivated", SendMessageOptions.DontRequireReceiver);
        DisableAlarm();
        Game.StartCoroutine("AlarmSequence");
        PlaySound(sAlarmLoop, Vector3.zero);
    }

    public static void DisableAlarm()
    {
    }

    public static void ActivatePermalarm()
    {
        Alarmed = true;
        ActiveLevelScript.SendMessage("OnAlarmActivated", SendMessageOptions.DontRequireReceiver);
        // Stopping by name before starting keeps a single PermalarmSequence running. StopCoroutine
        // with a string only stops coroutines that were started with a string, as this one is.
        Game.StopCoroutine("PermalarmSequence");
        Game.StartCoroutine("PermalarmSequence");
        PlaySound(sAlarmLoop, Vector3.zero);
    }

    public static void ActivateRalvinexAlarm()
    {
        Game.StartCoroutine("RalvinexAlarmSequence");
    }

    public System.Collections.IEnumerator RalvinexAlarmSequence()
    {
        // Plays the alarm at 0.5, 2, 3.5 and 5 seconds, with volume falling through 0.7, 0.5, 0.3
        // and 0.1. A step is skipped once gameplay is inactive or ended, but the timing carries
        // on.
        yield return new WaitForSeconds(0.5f);

        if (GameplayActive && !GameplayEnded)
        {
            PlaySound(sAlarmLoop, Vector3.zero, 0.7f);
        }

        yield return new WaitForSeconds(1.5f);

        if (GameplayActive && !GameplayEnded)
        {
            PlaySound(sAlarmLoop, Vector3.zero, 0.5f);
        }

        yield return new WaitForSeconds(1.5f);

        if (GameplayActive && !GameplayEnded)
        {
            PlaySound(sAlarmLoop, Vector3.zero, 0.3f);
        }

        yield return new WaitForSeconds(1.5f);

        if (GameplayActive && !GameplayEnded)
        {
            PlaySound(sAlarmLoop, Vector3.zero, 0.1f);
        }
    }

    public System.Collections.IEnumerator AlarmSequence()
    {
        // Runs for at most ten one-second ticks. tmr only takes whole values, so tmr % 1.5f is 0
        // only at 3, 6 and 9, and the alarm sounds on those ticks. If Alarmed is cleared, the loop
        // ends at the next tick, and then the HUD overlay is hidden and Alarmed is cleared.
        HUD.Alarm.Alpha = 0.15f;

        float tmr = 0;

        while (tmr < 10 && Alarmed)
        {
            yield return new WaitForSeconds(1f);
            tmr++;

            if (tmr % 1.5f == 0 && GameplayActive && !GameplayEnded)
            {
                PlaySound(sAlarmLoop, Vector3.zero);
            }
        }

        HUD.Alarm.Alpha = 0;
        Alarmed = false;
        DisableAlarm();
    }

    public System.Collections.IEnumerator PermalarmSequence()
    {
        // Sounds every third second while Alarmed stays true, with no time limit. It ends only
        // when Alarmed is cleared, for example by ResetLevelStats or at the end of AlarmSequence.
        int tmr = 0;

        while (Alarmed)
        {
            yield return new WaitForSeconds(1f);
            tmr++;

            if (tmr % 3 == 0)
            {
                PlaySound(sAlarmLoop, Vector3.zero);
            }
        }
    }

    // END LEVEL HANDLING METHODS


    // BEGIN OTHER EVENT HANDLING METHODS

    void OnApplicationQuit()
    {
        // SaveGameData still does nothing here if LoadGameData has not completed.
        SaveGameData();
    }

    void OnApplicationPause(bool paused)
    {
        // Pausing saves, because a paused mobile app can be closed without OnApplicationQuit being
        // called. Resuming resets TimeSinceLoad to the current Time.time.
        if (paused)
        {
            // save game data
            SaveGameData();
        }
        else
        {
            TimeSinceLoad = Time.time;
        }
    }

    void OnApplicationFocus (bool focused){}

    // END OTHER EVENT HANDLING METHODS

    // BEGIN INIT STUFF

    public static void BuildZoneLibrary()
    {
        // Rebuilds Zones from scratch on each call, with one zone of seven chapters indexed 0 to 6
        // to match CurrentChapter. Entries are positional: GetAdjustedIndex maps a level number to
        // a place in a chapter's list, so inserting, removing or reordering entries changes which
        // data a level reads. It also resets Time.timeScale to 1 and TimeSinceLoad.
        Time.timeScale = 1f;
		TimeSinceLoad = Time.time;

        Zones = new List<ZoneData>();

        List<ChapterData> chaptersZone1 = new List<ChapterData>();
        // One list object is cleared and refilled for each chapter and handed to each ChapterData
        // constructor in turn.
        List<LevelData> levelDataList = new List<LevelData>();
        
        levelDataList.Clear();
        levelDataList.Add(new LevelData(0, "Level 0", ChallengeTypes.Training));

        chaptersZone1.Add(new ChapterData(0, "Training", levelDataList, GUIAtlas.ChapterAtlas_GRAPHIC_CritterTraining, GUIAtlas.TitleAtlas_TEXT_CritterTrainingChapterTitle));
        

        levelDataList.Clear();
        // The first argument is one below the level number. Welk Labs entry 0 is level 1, and
        // entry 35 is level 36.
        levelDataList.Add(new LevelData(0, "Level 1", ChallengeTypes.Sneaky, "Challenge_Sneaky"));
        levelDataList.Add(new LevelData(1, "Level 2", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(2, "Level 3", ChallengeTypes.Sneaky, "Pickup_Ghost"));
        levelDataList.Add(new LevelData(3, "Level 4", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(4, "Level 5", ChallengeTypes.Speedy, "Challenge_Speedy", 13f));
        levelDataList.Add(new LevelData(5, "Level 6", ChallengeTypes.Speedy, "Pickup_Flash", 11f));
        levelDataList.Add(new LevelData(6, "Level 7", ChallengeTypes.Speedy, 14f));
        levelDataList.Add(new LevelData(7, "Level 8", ChallengeTypes.Speedy, "Pickup_Rampage", 16f));
        levelDataList.Add(new LevelData(8, "Level 9", ChallengeTypes.Bully, "Challenge_Bully"));
        levelDataList.Add(new LevelData(9, "Level 10", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(10, "Level 11", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(11, "Level 12", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(12, "Level 13", ChallengeTypes.Heroic, "Challenge_Heroic"));
        levelDataList.Add(new LevelData(13, "Level 14", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(14, "Level 15", ChallengeTypes.Heroic, "Trap_OozePit"));
        levelDataList.Add(new LevelData(15, "Level 16", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(16, "Level 17", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(17, "Level 18", ChallengeTypes.Speedy, "Enemy_WelkScientist", 16f));
        levelDataList.Add(new LevelData(18, "Level 19", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(19, "Level 20", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(20, "Level 21", ChallengeTypes.Sneaky, "Obstacle_SwitchesAndDoors"));
        levelDataList.Add(new LevelData(21, "Level 22", ChallengeTypes.Speedy, 25f));
        levelDataList.Add(new LevelData(22, "Level 23", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(23, "Level 24", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(24, "Level 25", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(25, "Level 26", ChallengeTypes.Speedy, 27f));
        levelDataList.Add(new LevelData(26, "Level 27", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(27, "Level 28", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(28, "Level 29", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(29, "Level 30", ChallengeTypes.Speedy, 41f));
        levelDataList.Add(new LevelData(30, "Level 31", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(31, "Level 32", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(32, "Level 33", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(33, "Level 34", ChallengeTypes.Speedy, 40f));
        levelDataList.Add(new LevelData(34, "Level 35", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(35, "Level 36", ChallengeTypes.Bully));
        
        chaptersZone1.Add(new ChapterData(1, "Welk Labs", levelDataList, GUIAtlas.ChapterAtlas_GRAPHIC_C1Illustration, GUIAtlas.TitleAtlas_TEXT_MuckLabsChapterTitle));


        levelDataList.Clear();
        levelDataList.Add(new LevelData(36, "Level 1", ChallengeTypes.Risky, "Challenge_Risky"));
        levelDataList.Add(new LevelData(37, "Level 2", ChallengeTypes.Risky));
        levelDataList.Add(new LevelData(38, "Level 3", ChallengeTypes.Risky));
        levelDataList.Add(new LevelData(39, "Level 4", ChallengeTypes.Risky));
        levelDataList.Add(new LevelData(40, "Level 5", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(41, "Level 6", ChallengeTypes.Speedy, "Pickup_Gaseous", 12f));
        levelDataList.Add(new LevelData(42, "Level 7", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(43, "Level 8", ChallengeTypes.Greedy, "Challenge_Greedy"));
        levelDataList.Add(new LevelData(44, "Level 9", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(45, "Level 10", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(46, "Level 11", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(47, "Level 12", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(48, "Level 13", ChallengeTypes.Speedy, 29f));
        levelDataList.Add(new LevelData(49, "Level 14", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(50, "Level 15", ChallengeTypes.Risky, "Trap_Firepit"));
        levelDataList.Add(new LevelData(51, "Level 16", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(52, "Level 17", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(53, "Level 18", ChallengeTypes.Heroic, "Enemy_TCB3"));
        levelDataList.Add(new LevelData(54, "Level 19", ChallengeTypes.Speedy, 24f));
        levelDataList.Add(new LevelData(55, "Level 20", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(56, "Level 21", ChallengeTypes.Risky));
        levelDataList.Add(new LevelData(57, "Level 22", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(58, "Level 23", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(59, "Level 24", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(60, "Level 25", ChallengeTypes.Speedy, 35f));
        levelDataList.Add(new LevelData(61, "Level 26", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(62, "Level 27", ChallengeTypes.Risky));
        levelDataList.Add(new LevelData(63, "Level 28", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(64, "Level 29", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(65, "Level 30", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(66, "Level 31", ChallengeTypes.Speedy, 34f));
        levelDataList.Add(new LevelData(67, "Level 32", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(68, "Level 33", ChallengeTypes.Risky));
        levelDataList.Add(new LevelData(69, "Level 34", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(70, "Level 35", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(71, "Level 36", ChallengeTypes.Heroic));

        chaptersZone1.Add(new ChapterData(2, "Testing Facility", levelDataList, GUIAtlas.LiteAtlas_GRAPHIC_CritterFirePit, GUIAtlas.TitleAtlas_TEXT_TestingFacilityChapterTitle));


        levelDataList.Clear();
        levelDataList.Add(new LevelData(72, "Level 1", ChallengeTypes.Showoff, "Challenge_Showoff"));
        levelDataList.Add(new LevelData(73, "Level 2", ChallengeTypes.Showoff));
        levelDataList.Add(new LevelData(74, "Level 3", ChallengeTypes.Showoff));
        levelDataList.Add(new LevelData(75, "Level 4", ChallengeTypes.Showoff));
        levelDataList.Add(new LevelData(76, "Level 5", ChallengeTypes.Sneaky, "Pickup_WelkUniform"));
        levelDataList.Add(new LevelData(77, "Level 6", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(78, "Level 7", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(79, "Level 8", ChallengeTypes.Clever, "Challenge_Clever"));
        levelDataList.Add(new LevelData(80, "Level 9", ChallengeTypes.Clever));
        levelDataList.Add(new LevelData(81, "Level 10", ChallengeTypes.Clever));
        levelDataList.Add(new LevelData(82, "Level 11", ChallengeTypes.Clever));
        levelDataList.Add(new LevelData(83, "Level 12", ChallengeTypes.Heroic, "Enemy_Guardamaton"));
        levelDataList.Add(new LevelData(84, "Level 13", ChallengeTypes.Risky));
        levelDataList.Add(new LevelData(85, "Level 14", ChallengeTypes.Speedy, "Trap_LaserGrid", 24f));
        levelDataList.Add(new LevelData(86, "Level 15", ChallengeTypes.Showoff));
        levelDataList.Add(new LevelData(87, "Level 16", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(88, "Level 17", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(89, "Level 18", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(90, "Level 19", ChallengeTypes.Clever));
        levelDataList.Add(new LevelData(91, "Level 20", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(92, "Level 21", ChallengeTypes.Risky));
        levelDataList.Add(new LevelData(93, "Level 22", ChallengeTypes.Speedy, 33f));
        levelDataList.Add(new LevelData(94, "Level 23", ChallengeTypes.Showoff));
        levelDataList.Add(new LevelData(95, "Level 24", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(96, "Level 25", ChallengeTypes.Bully));
        levelDataList.Add(new LevelData(97, "Level 26", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(98, "Level 27", ChallengeTypes.Clever));
        levelDataList.Add(new LevelData(99, "Level 28", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(100, "Level 29", ChallengeTypes.Risky));
        levelDataList.Add(new LevelData(101, "Level 30", ChallengeTypes.Speedy, 30f));
        levelDataList.Add(new LevelData(102, "Level 31", ChallengeTypes.Showoff));
        levelDataList.Add(new LevelData(103, "Level 32", ChallengeTypes.Sneaky));
        levelDataList.Add(new LevelData(104, "Level 33", ChallengeTypes.Greedy));
        levelDataList.Add(new LevelData(105, "Level 34", ChallengeTypes.Clever));
        levelDataList.Add(new LevelData(106, "Level 35", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(107, "Level 36", ChallengeTypes.Bully));

        chaptersZone1.Add(new ChapterData(3, "Command Center", levelDataList, GUIAtlas.LiteAtlas_GRAPHIC_CritterLaserGrid, GUIAtlas.TitleAtlas_TEXT_CommandCenterChapterTitle));


        levelDataList.Clear();
        // This chapter has 24 entries, for levels 109 to 132. GetAdjustedIndex maps level 109 to
        // (109 - 1) % 36 = 0, its first entry.
        levelDataList.Add(new LevelData(108, "Level 1", ChallengeTypes.Speedy, 20f));
        levelDataList.Add(new LevelData(109, "Level 2", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(110, "Level 3", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(111, "Level 4", ChallengeTypes.Speedy, 28f));
        levelDataList.Add(new LevelData(112, "Level 5", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(113, "Level 6", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(114, "Level 7", ChallengeTypes.Speedy, 24f));
        levelDataList.Add(new LevelData(115, "Level 8", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(116, "Level 9", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(117, "Level 10", ChallengeTypes.Speedy, 24f));
        levelDataList.Add(new LevelData(118, "Level 11", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(119, "Level 12", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(120, "Level 13", ChallengeTypes.Speedy, 26f));
        levelDataList.Add(new LevelData(121, "Level 14", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(122, "Level 15", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(123, "Level 16", ChallengeTypes.Speedy, 20f));
        levelDataList.Add(new LevelData(124, "Level 17", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(125, "Level 18", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(126, "Level 19", ChallengeTypes.Speedy, 28f));
        levelDataList.Add(new LevelData(127, "Level 20", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(128, "Level 21", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(129, "Level 22", ChallengeTypes.Speedy, 36f));
        levelDataList.Add(new LevelData(130, "Level 23", ChallengeTypes.Heroic));
        levelDataList.Add(new LevelData(131, "Level 24", ChallengeTypes.Heroic));

        chaptersZone1.Add(new ChapterData(4, "TCB Levels", levelDataList, GUIAtlas.ChapterAtlas_GRAPHIC_TCBChapterLogo, GUIAtlas.LiteAtlas_TEXT_TCBChapterTitle));
        
        
        levelDataList.Clear();
        // Bonus entries 132 to 146 are levels 133 to 147. GetAdjustedIndex counts from 133 here,
        // so level 147 gives 14, the last entry.
        levelDataList.Add(new LevelData(132, "Level 1", ChallengeTypes.Bonus, 18f));
        levelDataList.Add(new LevelData(133, "Level 2", ChallengeTypes.Bonus, 21f));
        levelDataList.Add(new LevelData(134, "Level 3", ChallengeTypes.Bonus, 17f));
        levelDataList.Add(new LevelData(135, "Level 4", ChallengeTypes.Bonus, 15f));
        levelDataList.Add(new LevelData(136, "Level 5", ChallengeTypes.Bonus, 43f));
        levelDataList.Add(new LevelData(137, "Level 6", ChallengeTypes.Bonus, 20f));
        levelDataList.Add(new LevelData(138, "Level 7", ChallengeTypes.Bonus, 23f));
        levelDataList.Add(new LevelData(139, "Level 8", ChallengeTypes.Bonus, 23f));
        levelDataList.Add(new LevelData(140, "Level 9", ChallengeTypes.Bonus, 17f));
        levelDataList.Add(new LevelData(141, "Level 10", ChallengeTypes.Bonus, 21f));
        levelDataList.Add(new LevelData(142, "Level 11", ChallengeTypes.Bonus, 17f));
        levelDataList.Add(new LevelData(143, "Level 12", ChallengeTypes.Bonus, 27f));
        levelDataList.Add(new LevelData(144, "Level 13", ChallengeTypes.Bonus, 21f));
        levelDataList.Add(new LevelData(145, "Level 14", ChallengeTypes.Bonus, 17f));
        levelDataList.Add(new LevelData(146, "Level 15", ChallengeTypes.Bonus, 27f));

        chaptersZone1.Add(new ChapterData(5, "Bonus Levels", levelDataList, GUIAtlas.ChapterAtlas_GRAPHIC_C3Illustration, GUIAtlas.TitleAtlas_TEXT_BonusLevelsChapterTitle));
        
        
        levelDataList.Clear();
        // Chapter 6 has a single entry. GetAdjustedIndex returns 0 whenever CurrentChapter is
        // above 5, which selects it.
        levelDataList.Add(new LevelData(0, "Level -1", ChallengeTypes.Butterflies));

        chaptersZone1.Add(new ChapterData(6, "Grassy Hill", levelDataList, GUIAtlas.ChapterAtlas_GRAPHIC_C3Illustration, GUIAtlas.TitleAtlas_TEXT_GrassyHillChapterTitle));


        // Only one zone exists, so CurrentZone must stay 0 for the catalogue lookups to work.
        Zones.Add(new ZoneData(0, "Welk Tower", chaptersZone1, new Rect(0f, 0f, 1024f, 1024f)));
    }

    public static void ShowAlert(string title, string msg, string button)
    {
        NativeAlert.Show(Game.gameObject, title, msg, button);
    }

    public static void ShowAlert(string title, string msg, List<string> buttons)
    {
        // A list with one or two labels maps to the matching NativeAlert overload. An empty list,
        // or one with three or more labels, shows no alert.
        if (buttons.Count == 1)
        {
            NativeAlert.Show(Game.gameObject, title, msg, buttons[0]);
        }
        if (buttons.Count == 2)
        {
            NativeAlert.Show(Game.gameObject, title, msg, buttons[0], buttons[1]);
        }
    }
	
	public static string GetDisplayTitle(string type){
		// Matching ignores case through ToLower. Most keys return themselves, "bully" returns
		// "clobber", a few gain spaces, and unknown keys return an empty string. A null type
		// throws.
		switch(type.ToLower()){
			case "sneaky":
				return "sneaky";
			case "ghost":
				return "ghost";
			case "speedy":
				return "speedy";
			case "flash":
				return "flash";
			case "rampage":
				return "rampage";
			case "bully":
				return "clobber";
			case "greedy":
				return "greedy";
			case "training":
				return "training";
				case "bonus":
				return "bonus";
				case "butterflies":
				return "butterflies";
				case "oozepit":
				return "ooze pits";
				case "welkscientist":
				return "welk scientist";
				case "switchesanddoors":
				return "switches and doors";
				case "risky":
				return "risky";
				case "gaseous":
				return "gaseous";
				case "heroic":
				return "heroic";
				case "firepit":
				return "fire pits";
				case "tcb3":
				return "tcb3";
				case "showoff":
				return "showoff";
				case "welkuniform":
				return "welk uniform";
				case "clever":
				return "clever";
				case "guardamaton":
				return "guardamaton";
				case "lasergrid":
				return "laser grid";
		}
		return string.Empty;
	}
	
	public static string GetDisplayDescription(string type){
		// Uses the same keys as GetDisplayTitle. Unmatched keys return an empty string.
		switch(type.ToLower()){
			case "sneaky":
				return "escape without being detected";
			case "ghost":
				return "become invisible to enemies";
			case "speedy":
				return "escape before the timer expires";
			case "flash":
				return "increase your speed";
			case "rampage":
				return "dominate your enemies";
			case "bully":
				return "knock out all enemies and escape";
			case "greedy":
				return "collect all items and escape";
			case "training":
				return "collect the crystals";
			case "bonus":
				return "collect all the crystals";
			case "butterflies":
				return "collect the butterflies";
			case "oozepit":
				return "beware of toxic green ooze";
			case "welkscientist":
				return "alerts all guards if alarmed";
			case "switchesanddoors":
				return "step on switches to open doors";
			case "risky":
				return "escape without using items";
			case "gaseous":
				return "noxious fumes daze your enemies";
			case "heroic":
				return "rescue all critters and escape";
			case "firepit":
				return "flames torch muck and enemies";
			case "tcb3":
				return "test control bots eliminate muck";
			case "showoff":
				return "alert all captors and escape";
			case "welkuniform":
				return "blend in with your enemies";
			case "clever":
				return "knockout all captors and escape";
			case "guardamaton":
				return "programmed to seek and destroy";
			case "lasergrid":
				return "approach with extreme caution";
		}
		return string.Empty;
	}
	
	private IEnumerator GetAdLists(){

		yield return null;
	}

	
	/// <summary>
	/// Gets the adjusted index for a level's data array.
	/// </summary>
	/// <returns>The adjusted index.</returns>
	public static int GetAdjustedIndex(int level){
		// Levels up to 132 use (level - 1) % 36, so 37 gives 0 and 40 gives 3. Later levels count
		// from 133, so 140 gives 7. Unlike the overload below, this one ignores the chapter and
		// logs its result.
		int adjustedIndex = 0;
		if (level <= 132)
        {
            adjustedIndex = (level - 1) % 36;
        }
        else
        {
			adjustedIndex = (level - (132 + 1)) % 36;
        }
		
		Debug.Log ("adjustedindex" + adjustedIndex);
		return adjustedIndex;
	}

	
	/// <summary>
	/// Gets the adjusted index for the current level.
	/// </summary>
	/// <returns>The adjusted index.</returns>
	public static int GetAdjustedIndex(){
		int adjustedIndex = 0;
		// Chapters above 5 always give 0, the single entry of chapter 6. Otherwise the same
		// arithmetic as the overload above is applied to CurrentLevel.
		if (CurrentChapter <= 5)
            {
        		if (CurrentLevel <= 132)
                {
                    adjustedIndex = (CurrentLevel - 1) % 36;
                }
                else
                {
					adjustedIndex = (CurrentLevel - (132 + 1)) % 36;
                }
            }
		return adjustedIndex;
	}

    public  void PurchaseCharacter1Success() {
		// Each character purchase writes 5 into its own slot of rolesPlayerHave, slots 2 to 5 for
		// characters 1 to 4. It also reports an event number from 5 to 8.
		xmGameData.rolesPlayerHave [2] = 5;
		xmAnalysis.tw_OnEventGetProps(5,1);
	}
	
	public  void PurchaseCharacter2Success() {
		xmGameData.rolesPlayerHave [3] = 5;
		xmAnalysis.tw_OnEventGetProps(6,1);
	}
	
	public  void PurchaseCharacter3Success() {
		xmGameData.rolesPlayerHave [4] = 5;
		xmAnalysis.tw_OnEventGetProps(7,1);
	}
	
	public  void PurchaseCharacter4Success() {
		xmGameData.rolesPlayerHave [5] = 5;
		xmAnalysis.tw_OnEventGetProps(8,1);
	}

    public  void PurchaseCoin1Success() {
		// Coin and crystal balances are stored as decimal strings. Each handler parses the
		// balance, adds its fixed amount, writes the string back and saves. A non-numeric balance
		// makes int.Parse throw before anything is changed or saved.
		xmGameData.currentCoins = (int.Parse (xmGameData.currentCoins) + 200).ToString();
        xmGameData.SaveLevelData();
    }

    public void PurchaseCoin2Success() {	 	
	    xmGameData.currentCoins = (int.Parse (xmGameData.currentCoins) + 1200).ToString();
        xmGameData.SaveLevelData();
    }

    public  void PurchaseCoin3Success() {		
	    xmGameData.currentCoins = (int.Parse (xmGameData.currentCoins) + 3000).ToString();
        xmGameData.SaveLevelData();
    }
	
	public  void PurchaseCrystal1Success() {
		
		// When is13Gift is set, this purchase also grants 200 coins and clears the flag. It then
		// records LuckyBox plus the current level number as 5, hides game UI panel 10 and shows a
		// message whose confirm action is CloseLuckyBox.
		xmGameData.currentCrystal = (int.Parse (xmGameData.currentCrystal) + 100).ToString();
		if (xmGameUI.instance.is13Gift) {
            xmGameData.currentCoins = (int.Parse (xmGameData.currentCoins) + 200).ToString();
			xmGameUI.instance.is13Gift = false;					
            PlayerPrefs.SetInt ("LuckyBox" + xmGameData.selectLevelNum.ToString (), 5);
            Debug.Log("GetCrystal");
            xmGameUI.instance.gameUIPanel [10].IsVisible = false;            
            if (MessageItem.instance != null)
                MessageItem.instance.Init ("", "购买成功！\n你获得了100宝石+200金币", "知道了", string.Empty, CloseLuckyBox, MessageItem.instance.Close);
		}
        xmGameData.SaveLevelData ();
	}

    void CloseLuckyBox(){
        // Closes the message first, then returns the game UI to the HUD page.
        MessageItem.instance.Close ();
        xmGameUI.instance.ToPage (xmGameUI.GameUIType.HUD);
    }
	
	public  void PurchaseCrystal2Success() {
		xmGameData.currentCrystal = (int.Parse (xmGameData.currentCrystal) + 600).ToString ();
        xmGameData.SaveLevelData();
    }

    public  void PurchaseCrystal3Success() {					
	    xmGameData.currentCrystal = (int.Parse (xmGameData.currentCrystal) + 1500).ToString();
        xmGameData.SaveLevelData();
    }
	
	public  void PurchaseChapter2() {
		// Chapter unlocks write 5 into chapterLocks 2 to 4 and refresh the menu's chapter item one
		// index lower, so chapter 2 refreshes chapterItems[0]. Menu.instance must exist when the
		// callback fires.
		xmGameData.chapterLocks [2] = 5;
        Menu.instance.chapterItems [0].Init ();
        xmGameData.SaveLevelData();
	}

    public  void PurchaseChapter3() {
		xmGameData.chapterLocks [3] = 5;
        Menu.instance.chapterItems [1].Init ();
        xmGameData.SaveLevelData();
	}

    public  void PurchaseChapter4() {
		xmGameData.chapterLocks [4] = 5;
        Menu.instance.chapterItems [2].Init ();
        xmGameData.SaveLevelData();
	}

    // END INIT STUFF
}
