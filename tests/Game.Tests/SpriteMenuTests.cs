/*
 * Runs the game's menus headlessly through Player and checks which screen is open and what state
 * each tap, drag or key leaves behind. Launch clears saved prefs and static menu fields, boots a
 * scene and advances five frames, so each test starts from a known screen. Run sends
 * newline-separated commands and returns their output text. Tap converts a sprite or rect into a
 * click at its centre followed by a frame count. Setup helpers chain into each other:
 * PauseThePrologue calls StartPrologueLevel, and both OpenCustomization and the tally tests build
 * on them. Because game state lives in statics, tests set the fields they depend on before
 * launching.
 */
using System;
using System.Globalization;
using PlayerHost;
using UnityEngine;
using Xunit;

public class SpriteMenuTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this flag is set before every test and cleared
	/// by Dispose after it.
	/// </summary>
	public SpriteMenuTests()
	{
		StartMenuController.PasswordAccepted = true;
	}

	public void Dispose()
	{
		StartMenuController.PasswordAccepted = false;
	}

	/// <summary>
	/// prefs is a flat list of key/value pairs, for example ("L1A", "2") stores 2 under L1A. An odd
	/// count throws IndexOutOfRangeException when prefs[i + 1] is read.
	/// </summary>
	static void Launch(string scene, string defaultMenu, params string[] prefs)
	{
		// Saved data from earlier tests is wiped first, so only the pairs passed here exist at
		// boot.
		PlayerPrefs.DeleteAll();
		for (int i = 0; i < prefs.Length; i += 2)
		{
			PlayerPrefs.SetInt(prefs[i], int.Parse(prefs[i + 1], CultureInfo.InvariantCulture));
		}
		PlayerPrefs.Save();
		// These statics survive from one test to the next, so they are reset before booting;
		// otherwise the previous test's menu, zone or sprite layers would carry over into the new
		// scene.
		CritterEscape.CurrentMenu = "NONE";
		CritterEscape.DefaultMenu = defaultMenu;
		CritterEscape.CurrentZone = 0;
		SpriteCamera.LayerNames.Clear();
		SpriteCamera.RenderList.Clear();
		SpriteCollection.RemoveLayers();
		Player.Boot(scene, false);
		// Five frames let the scene finish starting and open defaultMenu before any assertion
		// runs.
		Player.Run("frames 5");
	}

	static string Run(string commands)
	{
		return Player.Run(commands);
	}

	static string Tap(Sprite sprite, int frames)
	{
		return Tap(sprite.ScreenPosition, frames);
	}

	/// <summary>
	/// Clicks the rect's centre, truncated to whole pixels. For x=100 and width=50 the click lands
	/// at x=125. The requested frames then run in the same call, and the combined output is
	/// returned.
	/// </summary>
	static string Tap(Rect r, int frames)
	{
		return Run("click " + (int)(r.x + r.width / 2) + " " + (int)(r.y + r.height / 2) + "\nframes " + frames);
	}

	[Fact]
	public void D1_StartMenuOpensItsPagesAndEscapeQuits()
	{
		Launch("MainMenu", "StartMenu");
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);

		Tap(StartMenu.ButtonInfo, 2);
		Assert.Equal("AboutPage", CritterEscape.CurrentMenu);
		Run("key escape");
		Tap(StartMenu.ButtonOptions, 2);
		Assert.Equal("SettingsMenu", CritterEscape.CurrentMenu);
		Run("key escape");

		// The gear tap should shift the Info button 120 units left; the assertion compares to one
		// decimal place, which absorbs animation rounding.
		float infoX = StartMenu.ButtonInfo.ScreenPosition.x;
		Tap(StartMenu.ButtonGear, 20);
		Assert.Equal(infoX - 120f, StartMenu.ButtonInfo.ScreenPosition.x, 1);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("GEAR"));

		string alert = Tap(StartMenu.ButtonStore, 3) + Run("screen");
		Assert.Contains("gui: box \"No internet connection!\"", alert);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
		// Clicking 480,380 should dismiss the offline alert, so a fresh screen dump must no longer
		// contain a box.
		Assert.DoesNotContain("gui: box", Run("click 480 380\nframes 1\nscreen"));

		Tap(StartMenu.ButtonPlay, 15);
		Assert.Equal("ChapterSelect", CritterEscape.CurrentMenu);
		Run("key escape");
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
		// Escape on the start menu quits, which shows up as a trailing "quit" line in the output.
		Assert.EndsWith("quit\n", Run("key escape"));
	}

	/// <summary>
	/// Builds pairs "L1A".."L{levels}A", giving every level 3 except the last, which gets
	/// lastStars. Stars(12, 2) totals 11×3+2 = 35, and Stars(12, 3) totals 36.
	/// </summary>
	static string[] Stars(int levels, int lastStars)
	{
		string[] prefs = new string[levels * 2];
		for (int i = 1; i <= levels; i++)
		{
			prefs[i * 2 - 2] = "L" + i + "A";
			prefs[i * 2 - 1] = i == levels ? lastStars.ToString(CultureInfo.InvariantCulture) : "3";
		}
		return prefs;
	}

	[Fact]
	public void D2_ChapterSelectDragsToAChapterAndOpensItsLevels()
	{
		CritterEscape.CurrentChapter = 0;
		Launch("MainMenu", "ChapterSelect");
		// Drags from x=800 to x=253 in 20 steps, then allows 60 frames for the page to snap.
		// Indicator and page must then both be on page 1.
		Run("drag 800 400 253 400 20\nframes 60");
		Assert.Equal(1f, ChapterSelect.activePage);
		Assert.Equal(ChapterSelect.InactivePageSprites[1].ScreenPosition.x, ChapterSelect.ImgActivePage.ScreenPosition.x, 1);

		Tap(ChapterSelect.ChapterCtnrSprites[1], 15);
		Assert.Equal("LevelSelect", CritterEscape.CurrentMenu);
		Assert.Equal(1, CritterEscape.CurrentChapter);

		Run("key escape");
		Assert.Equal("ChapterSelect", CritterEscape.CurrentMenu);
		Tap(ChapterSelect.ButtonBack, 15);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
	}

	[Fact]
	public void ChapterTwoUnlocksAtThirtySixAchievementsAndALockedCardIgnoresTaps()
	{
		// The chapter is set before launch, so ChapterSelect opens with chapter 2 as the current
		// one.
		CritterEscape.CurrentChapter = 2;
		// At 35 stars chapter 2 stays locked, so tapping its card must leave the menu where it is.
		Launch("MainMenu", "ChapterSelect", Stars(12, 2));
		Assert.False(ChapterSelect.ChapterLocks[1]);
		Assert.True(ChapterSelect.ChapterLocks[2]);
		Tap(ChapterSelect.ChapterCtnrSprites[2], 15);
		Assert.Equal("ChapterSelect", CritterEscape.CurrentMenu);

		// Relaunching with one more star reaches 36, which unlocks chapter 2 but not chapter 3.
		Launch("MainMenu", "ChapterSelect", Stars(12, 3));
		Assert.Equal(36, CritterEscape.GetAchievementCount());
		Assert.False(ChapterSelect.ChapterLocks[2]);
		Assert.True(ChapterSelect.ChapterLocks[3]);
		Tap(ChapterSelect.ChapterCtnrSprites[2], 15);
		Assert.Equal("LevelSelect", CritterEscape.CurrentMenu);
		Assert.Equal(2, CritterEscape.CurrentChapter);
	}

	[Fact]
	public void D3_LevelSelectShowsStarsPagesTheStoreAndLoadsAnUnlockedLevel()
	{
		CritterEscape.CurrentChapter = 1;
		CritterEscape.CurrentLevel = 1;
		// Level 1 has two stars: star 2 draws blue and star 3 dark, and level index 1 (the next
		// level) becomes unlocked.
		Launch("MainMenu", "LevelSelect", "L1A", "2");
		Assert.Equal(GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue, LevelSelect.LevelStar2Sprites[0].TexturePosition);
		Assert.Equal(GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark, LevelSelect.LevelStar3Sprites[0].TexturePosition);
		Assert.True(LevelSelect.LevelUnlockedSprites.ContainsKey(1));

		Tap(LevelSelect.LevelLockedSprites[2], 20);
		Assert.Equal("LevelSelect", CritterEscape.CurrentMenu);

		Tap(LevelSelect.ButtonStore, 15);
		Assert.Equal("StoreMenu", CritterEscape.CurrentMenu);
		Run("key escape");
		Assert.Equal("LevelSelect", CritterEscape.CurrentMenu);

		Tap(LevelSelect.ArrowRight, 60);
		Assert.Equal(1f, LevelSelect.activePage);
		Tap(LevelSelect.ArrowLeft, 60);
		Assert.Equal(0f, LevelSelect.activePage);

		// Unlocked sprite key 1 loads "Level2". The output must mention CurrentLevel exactly once,
		// which shows that a single tap triggers one load.
		string loaded = Tap(LevelSelect.LevelUnlockedSprites[1], 20);
		Assert.Equal(1, loaded.Split("CurrentLevel:").Length - 1);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(2, CritterEscape.CurrentLevel);
		Assert.Equal(2, xmGameData.selectLevelNum);

		// In chapter 5, with nine three-star entries stored, the test still expects only the
		// chapter's first level open and the second locked.
		CritterEscape.CurrentChapter = 5;
		Launch("MainMenu", "LevelSelect", Stars(9, 3));
		Assert.True(LevelSelect.LevelUnlockedSprites.ContainsKey(0));
		Assert.True(LevelSelect.LevelLockedSprites.ContainsKey(1));
	}

	static void StartPrologueLevel()
	{
		CritterEscape.CurrentChapter = 0;
		CritterEscape.CurrentPrologueLevel = 1;
		// Boots the prologue scene and clicks the start tab. Chapter and level are assigned again
		// afterwards, overwriting whatever the boot and click left there, so callers start from
		// chapter 0, level 1.
		Launch("Level124", "StartMenu");
		Run("frames 10\ndfclick StartTabBtn");
		CritterEscape.CurrentChapter = 0;
		CritterEscape.CurrentLevel = 1;
	}

	[Fact]
	public void D4_SettingsSwitchSoundMusicAndControlsAndFirstPlayChoosesAControlScheme()
	{
		CritterEscape.IsMuted = false;
		CritterEscape.Setting_MusicEnabled = true;
		Launch("MainMenu", "SettingsMenu");
		Tap(SettingsMenu.SetControl_DPad, 2);
		Assert.Equal(CritterEscape.ControlSchemes.JoystickFixed, CritterEscape.ControlScheme);
		Tap(SettingsMenu.SetControl_Line, 2);
		Assert.Equal(CritterEscape.ControlSchemes.PathDrawing, CritterEscape.ControlScheme);
		Tap(SettingsMenu.Option_Sound_Off, 2);
		Assert.True(CritterEscape.IsMuted);
		Assert.Equal(0f, AudioListener.volume);
		Tap(SettingsMenu.Option_Music_Off, 2);
		Assert.False(CritterEscape.Setting_MusicEnabled);
		// Turning music off should silence the start menu controller's own audio source, not just
		// set the flag.
		Assert.Equal(0f, GameObject.Find("StartMenuController").audio.volume);
		Tap(SettingsMenu.Option_Sound_On, 2);
		Assert.False(CritterEscape.IsMuted);
		Tap(SettingsMenu.BackButton, 15);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);

		StartPrologueLevel();
		// Opens the first-play controller picker directly. After tapping DPad and then Line, the
		// assertions expect the DPad choice to stand and the picker to hand over to the prologue
		// HUD.
		CritterEscape.DisplayMenu("SelectController");
		Assert.True(SelectController.ControlSelectionActive);
		Tap(SelectController.SetControl_DPad, 2);
		Tap(SelectController.SetControl_Line, 20);
		Assert.Equal(CritterEscape.ControlSchemes.JoystickFixed, CritterEscape.ControlScheme);
		Assert.Equal("PrologueHUD", CritterEscape.CurrentMenu);
		Assert.False(SelectController.ControlSelectionActive);
	}

	static void PauseThePrologue()
	{
		StartPrologueLevel();
		CritterEscape.DisplayMenu("PrologueHUD");
		// Fifty frames let the level settle before the centre click and the pause tap.
		Run("frames 50\nclick 480 320\nframes 2");
		Tap(PrologueHUD.Pause, 5);
		Assert.Equal("PauseMenu", CritterEscape.CurrentMenu);
	}

	[Fact]
	public void D5_HelpTurnsEightPagesThenReturnsToThePauseMenuOrOnFirstPlayToTheHud()
	{
		PauseThePrologue();
		HelpScreen.IsFirstPlay = false;
		HelpScreen.CurrentHelpPage = 1;
		// With a paused game, clicking 880,80 opens help. Starting on page 1, seven centre clicks
		// reach page 8, and the eighth returns to the pause menu.
		Run("click 880 80\nframes 5");
		Assert.Equal("HelpScreen", CritterEscape.CurrentMenu);
		Run("click 480 320\nclick 480 320\nclick 480 320\nclick 480 320\nclick 480 320\nclick 480 320\nclick 480 320");
		Assert.Equal(8, HelpScreen.CurrentHelpPage);
		Assert.Equal("HelpScreen", CritterEscape.CurrentMenu);
		Run("click 480 320\nframes 5");
		Assert.Equal("PauseMenu", CritterEscape.CurrentMenu);

		HelpScreen.IsFirstPlay = true;
		// On first play, eight clicks anywhere page through help and then lead to the gameplay HUD
		// instead of the pause menu, clearing IsFirstPlay.
		Run("click 880 80\nframes 5\nclick 1 1\nclick 1 1\nclick 1 1\nclick 1 1\nclick 1 1\nclick 1 1\nclick 1 1\nclick 1 1\nframes 2");
		Assert.Equal("HUD", CritterEscape.CurrentMenu);
		Assert.False(HelpScreen.IsFirstPlay);
	}

	[Fact]
	public void D6_PauseMenuMutesResumesReloadsAndGoesHome()
	{
		PauseThePrologue();
		Assert.False(CritterEscape.GameplayActive);
		// Pausing stops gameplay by bringing timeScale to roughly zero. Resuming must restore
		// GameTimeScale exactly.
		Assert.True(Time.timeScale < 0.001f);
		CritterEscape.IsMuted = false;
		// The same spot toggles mute, so two clicks return it to unmuted.
		Run("click 240 80\nframes 2");
		Assert.True(CritterEscape.IsMuted);
		Assert.Equal(0f, AudioListener.volume);
		Run("click 240 80\nframes 2");
		Assert.False(CritterEscape.IsMuted);

		Run("click 480 320\nframes 2");
		Assert.Equal("PrologueHUD", CritterEscape.CurrentMenu);
		Assert.True(CritterEscape.GameplayActive);
		Assert.Equal(CritterEscape.GameTimeScale, Time.timeScale);

		// A reference is captured before the reload. Afterwards the old object must compare equal
		// to null while a new "Main" exists.
		GameObject level = GameObject.Find("Main");
		Run("frames 50");
		Tap(PrologueHUD.Pause, 5);
		Assert.Equal("PauseMenu", CritterEscape.CurrentMenu);
		Run("click 80 80\nframes 5");
		// Uses == rather than Assert.Null, so the type's own equality operator decides whether the
		// old instance counts as gone.
		Assert.True(level == null);
		Assert.NotNull(GameObject.Find("Main"));
		Assert.Equal("Level124", Application.loadedLevelName);

		PauseThePrologue();
		// This button leaves the level for MainMenu and opens chapter select.
		Run("click 720 80\nframes 5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("ChapterSelect", CritterEscape.CurrentMenu);
	}

	[Fact]
	public void PowerUpIsBoughtOnlyWhenAffordableAndOnlyOncePerLevel()
	{
		PauseMenu.ResetPurchases();
		CritterEscape.PlayerCrystalsPurchased = 0;
		CritterEscape.PlayerCrystalsSpent = 0;
		// Ten crystals is not enough for lightning, so the dialogue shows the out-of-crystals text
		// and the buy button sends the player toward the store.
		CritterEscape.PlayerCrystalsEarned = 10;
		PauseThePrologue();
		Tap(PauseMenu.Lightning_Button, 5);
		Assert.Equal(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals, PauseMenu.PurchaseDialogue.TexturePosition);
		string alert = Tap(PauseMenu.PP_BuyButton, 2) + Run("screen");
		Assert.Contains("gui: box \"No internet connection!\"", alert);
		Run("click 480 380\nframes 2");
		Assert.Equal("PauseMenu", CritterEscape.CurrentMenu);
		Assert.False(CritterEscape.GameplayActive);
		Assert.Equal(0, CritterEscape.PlayerCrystalsSpent);

		// Online is set only around the buy tap: online, the buy button opens the store; offline,
		// it shows the connection alert. The game stays paused while in the store.
		Application.Online = true;
		Tap(PauseMenu.Lightning_Button, 5);
		Tap(PauseMenu.PP_BuyButton, 2);
		Application.Online = false;
		Assert.Equal("StoreMenu", CritterEscape.CurrentMenu);
		Assert.True(Time.timeScale < 0.001f);
		Tap(StoreMenu.BackButton, 15);
		Assert.Equal("PauseMenu", CritterEscape.CurrentMenu);

		CritterEscape.PlayerCrystalsEarned = 30;
		// Hiding the pause menu and showing it again rebuilds it, so the dialogue reflects the new
		// crystal count of 30.
		CritterEscape.DisplayMenu("NONE");
		CritterEscape.DisplayMenu("PauseMenu");
		Tap(PauseMenu.Lightning_Button, 5);
		Assert.Equal(GUIAtlas.HUDAtlas_TEXT_UseThisCrystal, PauseMenu.PurchaseDialogue.TexturePosition);
		Tap(PauseMenu.PP_BuyButton, 30);
		Assert.True(PauseMenu.DidPurchaseFlash);
		Assert.Equal(CritterEscape.LightningPurchaseCost, CritterEscape.PlayerCrystalsSpent);
		// A second lightning tap in the same level must not reopen the dialogue (dimmer stays at
		// zero) and must not charge again.
		Tap(PauseMenu.Lightning_Button, 5);
		Assert.Equal(0f, PauseMenu.Dimmer.Alpha);
		Assert.Equal(CritterEscape.LightningPurchaseCost, CritterEscape.PlayerCrystalsSpent);
	}

	static void OpenCustomization(int crystals)
	{
		CritterEscape.PlayerCrystalsPurchased = 0;
		CritterEscape.PlayerCrystalsSpent = 0;
		CritterEscape.PlayerCrystalsEarned = crystals;
		CritterEscape.ActiveHat = "Basic";
		// Hat positions and the active hat are reset because both persist in statics between
		// tests.
		CustomizationMenu.ResetPositions();
		PauseThePrologue();
		Tap(PauseMenu.CustomizationButton, 5);
		Assert.Equal("CustomizationMenu", CritterEscape.CurrentMenu);
	}

	/// <summary>
	/// Alert buttons are clicked by position: "No" at x=580, anything else at x=380, both at y=380,
	/// followed by 20 frames.
	/// </summary>
	static string AlertButton(string label)
	{
		return Run("click " + (label == "No" ? 580 : 380) + " 380\nframes 20");
	}

	[Fact]
	public void D7_CustomizationRefusesThenBuysAndEquipsHats()
	{
		OpenCustomization(250);
		string alert = Tap(CustomizationMenu.Containers[1], 2) + Run("screen");
		Assert.Contains("gui: button \"Yes\"", alert);
		Assert.Contains("gui: button \"No\"", alert);
		// Declining leaves the hat unowned and spends nothing.
		AlertButton("No");
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("HAT1"));
		Assert.Equal(0, CritterEscape.PlayerCrystalsSpent);

		Tap(CustomizationMenu.Containers[1], 2);
		// Accepting spends 200 of the 250 crystals, saves HAT1=1, equips the hat and returns to
		// the pause menu with its icon updated.
		AlertButton("Yes");
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("HAT1"));
		Assert.Equal(200, CritterEscape.PlayerCrystalsSpent);
		Assert.Equal("Clown", CritterEscape.ActiveHat);
		Assert.Equal("PauseMenu", CritterEscape.CurrentMenu);
		Assert.Equal(GUIAtlas.CustomizationAtlas_GRAPHIC_JesterIllus, PauseMenu.CustomizationIcon.TexturePosition);

		Tap(PauseMenu.CustomizationButton, 5);
		// Container key 998 is tapped to switch back to the Basic hat. Re-equipping the owned hat
		// must not charge a second time.
		Tap(CustomizationMenu.Containers[998], 20);
		Assert.Equal("Basic", CritterEscape.ActiveHat);
		Tap(PauseMenu.CustomizationButton, 5);
		Tap(CustomizationMenu.Containers[1], 20);
		Assert.Equal("Clown", CritterEscape.ActiveHat);
		Assert.Equal(200, CritterEscape.PlayerCrystalsSpent);

		Tap(PauseMenu.CustomizationButton, 5);
		// Eight long right-to-left drags, then 60 frames to settle; the expected end page is 17.
		for (int i = 0; i < 8; i++)
		{
			Run("drag 900 250 60 250 20");
		}
		Run("frames 60");
		Assert.Equal(17f, CustomizationMenu.activePage);
	}

	[Fact]
	public void HatPurchaseNeedsTwoHundredCrystals()
	{
		// 199 is one crystal under the 200 that the previous test charged, so the purchase is
		// refused, the dialogue stays open, and nothing is saved or equipped.
		OpenCustomization(199);
		Tap(CustomizationMenu.Containers[1], 2);
		AlertButton("Yes");
		Assert.Equal("CustomizationMenu", CritterEscape.CurrentMenu);
		Assert.True(CustomizationMenu.ActiveDialogue);
		Assert.Equal(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals, CustomizationMenu.PurchaseDialogue.TexturePosition);
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("HAT1"));
		Assert.Equal(0, CritterEscape.PlayerCrystalsSpent);
		Assert.Equal("Basic", CritterEscape.ActiveHat);
	}

	[Fact]
	public void CrystalsCountersHatAndSettingsComeBackOnTheNextLaunch()
	{
		CritterEscape.PlayerCrystalsPurchased = 0;
		CritterEscape.PlayerCrystalsSpent = 0;
		CritterEscape.PlayerCrystalsEarned = 0;
		CritterEscape.HasObtainedFreeCrystalsFromFacebook = false;
		Launch("MainMenu", "ChapterSelect");
		Tap(ChapterSelect.FacebookLikeButton, 20);
		// The like reward should bring the crystal total from zero to 50.
		Assert.Equal(50, CritterEscape.PlayerCrystals);
		CritterEscape.SwitchesHit = 1;
		CritterEscape.ActiveHat = "Ninja";
		CritterEscape.Setting_MusicEnabled = false;
		CritterEscape.SaveGameData();
		// After saving and quitting, the fields are set to different values, and Boot is called
		// directly rather than through Launch. Saved prefs therefore survive, and the asserts show
		// they were reloaded.
		Run("quit");

		CritterEscape.PlayerCrystalsEarned = 0;
		CritterEscape.SwitchesHit = 0;
		CritterEscape.ActiveHat = "Basic";
		CritterEscape.Setting_MusicEnabled = true;
		Player.Boot("MainMenu", false);
		Assert.Equal(50, CritterEscape.PlayerCrystals);
		Assert.Equal(1, CritterEscape.SwitchesHit);
		Assert.Equal("Ninja", CritterEscape.ActiveHat);
		Assert.False(CritterEscape.Setting_MusicEnabled);
		// Restores the default because this static would otherwise carry into later tests.
		CritterEscape.Setting_MusicEnabled = true;
	}

	static void OpenTally(params string[] prefs)
	{
		CritterEscape.CurrentChapter = 1;
		CritterEscape.CurrentLevel = 1;
		// Clears every flag that can change the tally screen, so the default post-level menu
		// appears. Ninety-five frames let InterLevel reach it.
		CritterEscape.IsPreLevel = false;
		CritterEscape.IsBonus = false;
		CritterEscape.GotAchievement = false;
		CritterEscape.FoundHiddenItem = false;
		Launch("InterLevel", "StartMenu", prefs);
		Run("frames 95");
		Assert.Equal("PostLevelMenu", CritterEscape.CurrentMenu);
	}

	[Fact]
	public void D8_TallyContinuesToTheNextLevelReloadsOrGoesToTheMenu()
	{
		OpenTally();
		Assert.Equal(GUIAtlas.LoadingTextAtlas_TEXT_OrangeHeadingGood, PostLevelMenu.Phrase.TexturePosition);
		Tap(PostLevelMenu.Continue, 100);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(2, CritterEscape.CurrentLevel);
		// Continuing marks level 2 in LevelData with L=1 and loads it.
		Assert.Equal(1, CritterEscape.LevelData["L2"]["L"]);

		OpenTally();
		int replayed = CritterEscape.LevelsReplayed;
		Tap(PostLevelMenu.ReloadLevel, 100);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(replayed + 1, CritterEscape.LevelsReplayed);

		OpenTally();
		Application.Online = true;
		Tap(PostLevelMenu.FacebookShare, 20);
		Application.Online = false;
		Tap(PostLevelMenu.MainMenu, 100);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("LevelSelect", CritterEscape.CurrentMenu);

		// CurrentLevel is set after the tally opens. Continuing from level 36 moves to chapter 2,
		// level 37, and shows chapter select instead of loading a level.
		OpenTally();
		CritterEscape.CurrentLevel = 36;
		Tap(PostLevelMenu.Continue, 100);
		Assert.Equal("ChapterSelect", CritterEscape.CurrentMenu);
		Assert.Equal(2, CritterEscape.CurrentChapter);
		Assert.Equal(37, CritterEscape.CurrentLevel);
	}

	[Fact]
	public void RatingPromptHoldsTheNextLevelUntilAnsweredAndAwesomeGivesFiftyCrystals()
	{
		CritterEscape.PlayerCrystalsEarned = 0;
		// RVWCTR=3 makes Continue show the rating prompt first, and the next level does not load
		// until it is answered.
		OpenTally("RVWCTR", "3");
		string prompt = Tap(PostLevelMenu.Continue, 100) + Run("screen");
		Assert.Contains("gui: button \"Awesome\"", prompt);
		Assert.Equal("InterLevel", Application.loadedLevelName);
		// The x=580 button still continues but does not record RVWDON and gives no crystals. The
		// x=380 button records it and adds 50.
		Run("click 580 380\nframes 40");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("RVWDON"));
		Assert.Equal(0, CritterEscape.PlayerCrystalsEarned);

		OpenTally("RVWCTR", "3");
		Tap(PostLevelMenu.Continue, 100);
		Run("click 380 380\nframes 40");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("RVWDON"));
		Assert.Equal(50, CritterEscape.PlayerCrystalsEarned);
	}

	[Fact]
	public void D9_MotionComicSkipsOnTheSecondTapIntoItsLevelAndMoreMuckStaysOnLoadingOffline()
	{
		Launch("MainMenu", "StartMenu");
		CritterEscape.CurrentChapter = 1;
		CritterEscape.CurrentLevel = 3;
		CritterEscape.MotionComicId = 5;
		CritterEscape.DisplayMenu("MotionComic");
		// Opening comic 5 records MC5=1 at once. The first tap keeps the comic on screen, and the
		// second leads to the current level, here Level3.
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("MC5"));
		Run("frames 5\nclick 480 320\nframes 5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("click 480 320\nframes 60");
		Assert.Equal("Level3", Application.loadedLevelName);

		Launch("MainMenu", "StartMenu");
		CritterEscape.MotionComicId = 4;
		// Comic 4 leads to Level124 instead, regardless of CurrentLevel.
		CritterEscape.DisplayMenu("MotionComic");
		Run("frames 5\nclick 480 320\nframes 5\nclick 480 320\nframes 60");
		Assert.Equal("Level124", Application.loadedLevelName);

		Launch("MainMenu", "StartMenu");
		CritterEscape.DisplayMenu("MoreMuckMenu");
		// Offline, the more-games screen still shows its loading text after 60 frames.
		Assert.Contains("TitleAtlas_TEXT_WhiteStrokedLoading", Run("frames 60\nscreen"));
		Tap(MoreMuckMenu.ButtonBack, 20);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
	}

	[Fact]
	public void D10_EachScreenThatDisplayMenuNamesOpensAndGoesBackWhereItsCallerExpects()
	{
		Launch("MainMenu", "StartMenu");
		Tap(StartMenu.ButtonInfo, 2);
		Tap(AboutPage.BackButton, 15);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
		CritterEscape.DisplayMenu("StoreMenu");
		// Offline, the store's buy button reports the purchase as not paid and stays on the store.
		Assert.Contains("Crystal1 not paid", Tap(StoreMenu.BuyButton, 15));
		Assert.Equal("StoreMenu", CritterEscape.CurrentMenu);
		Tap(StoreMenu.BackButton, 15);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);

		CritterEscape.SimulateFirstPlay();
		Assert.Equal("LoadingScreen_TorlaNex", CritterEscape.CurrentMenu);
		Assert.Contains("LoadingTextAtlas_TEXT_WhiteStrokedLoading", Run("frames 2\nscreen"));
		CritterEscape.DisplayMenu("LoadingScreen_Zalrizo");
		Assert.Contains("LoadingTextAtlas_TEXT_WhiteStrokedLoading", Run("frames 2\nscreen"));
		CritterEscape.DisplayMenu("StartMenu");
		Run("frames 1");
		// After leaving a loading screen, its component must be gone from the game object within
		// one frame.
		Assert.Null(CritterEscape.Game.GetComponent<LoadingScreen_Zalrizo>());

		PauseThePrologue();
		// The return flags choose where the store's back action leads: the pause menu here, the
		// customization menu below.
		StoreMenu.ReturnToPauseMenu = true;
		CritterEscape.DisplayMenu("StoreMenu");
		Run("key escape");
		Assert.Equal("PauseMenu", CritterEscape.CurrentMenu);
		Tap(PauseMenu.CustomizationButton, 5);
		StoreMenu.ReturnToCustomizationMenu = true;
		CritterEscape.DisplayMenu("StoreMenu");
		Tap(StoreMenu.BackButton, 15);
		Assert.Equal("CustomizationMenu", CritterEscape.CurrentMenu);

		CritterEscape.CurrentChapter = 1;
		CritterEscape.IsPreLevel = true;
		// LPL=3 together with IsPreLevel opens the pre-level menu, and its continue loads Level3.
		Launch("InterLevel", "StartMenu", "LPL", "3");
		Assert.Equal("PreLevelMenu", CritterEscape.CurrentMenu);
		Tap(PreLevelMenu.ContinueButton, 20);
		Assert.Equal("Level3", Application.loadedLevelName);
	}
}
