/*
 * Plays whole scenes through the player host, covering the prologue, the loading and cutscene
 * scenes, saved progress, achievements, localized labels, the password gate and in-level messages.
 * ChooseLevel writes the same chapter and level into CritterEscape and xmGameData statics before a
 * scene boots, so both sets of state agree. Restart tests zero the in-memory state after "quit"
 * and boot Menu, so values that come back must have been reloaded from saved preferences.
 */
using System;
using System.IO;
using System.Reflection;
using PlayerHost;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	static void ChooseLevel(int chapter, int level)
	{
		// Both the CritterEscape and the xmGameData selections are set, because either set may be
		// read when a level starts. The fixed-joystick scheme lets held keys move the player.
		CritterEscape.CurrentZone = 0;
		CritterEscape.CurrentChapter = chapter;
		CritterEscape.CurrentLevel = level;
		xmGameData.selectChapterNum = chapter;
		xmGameData.selectLevelNum = level;
		xmGameData.selectChapterLevelNum = level;
		CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
	}

	static void WalkUntil(string key, Func<bool> done)
	{
		// Sends at most 60 hold commands and stops early once the condition holds. It never fails
		// by itself, so a walk that never arrives is caught by the assertions after it.
		for (int i = 0; i < 60 && !done(); i++)
		{
			Player.Run("hold " + key + " 2");
		}
	}

	[Fact]
	public void PrologueShowsIntroAndTooltipThenChainsThreeLevelsToLoading()
	{
		ChooseLevel(0, 1);
		CritterEscape.CurrentPrologueLevel = 1;
		PrologueHUD.NeedsIntro = true;
		xmStartTabPanel.trainingNum = 1;
		xmGameData.currentCrystal = "0";
		Play.FirstLaunch("Level124");
		Player.Run("frames 5");
		// The prologue HUD is opened by hand after the level boots, and only then is its intro
		// read from the screen dump.
		CritterEscape.DisplayMenu("PrologueHUD");
		string intro = Player.Run("frames 20\nscreen");
		Assert.Contains("dfLabel StartLabel \"Training 1\"", intro);
		Assert.Contains("Prologue2Atlas_TEXT_Test1", intro);
		Assert.Contains("Prologue2Atlas_TEXT_TapToContinue", intro);

		// Tapping past the intro replaces the test text with a tooltip from the first prologue
		// atlas.
		string tooltip = Player.Run("dfclick StartTabBtn\nframes 45\nclick 480 300\nframes 20\nscreen");
		Assert.DoesNotContain("Prologue2Atlas_TEXT_Test1", tooltip);
		Assert.True(PrologueHUD.TooltipActive);
		Assert.Contains("PrologueAtlas_TEXT_", tooltip);

		WalkUntil("A", () => CritterEscape.GameplayEnded);
		// The 110 frames after gameplay ends let the level hand over to the next training level or
		// to the next scene.
		Player.Run("frames 110");
		Assert.Equal(2, CritterEscape.CurrentPrologueLevel);
		Assert.Contains("\"Training 2\"", Player.Run("screen"));
		Assert.True(GameObject.Find("ProDoor2").GetComponent<PRO_DoorScript>().IsEnabled);
		Player.Run("dfclick StartTabBtn");
		WalkUntil("A", () => CritterEscape.GameplayEnded);
		Player.Run("frames 110");
		Assert.Equal(3, CritterEscape.CurrentPrologueLevel);
		// Training 3 reuses the same Level124 scene rather than loading a new one.
		Assert.Equal("Level124", Application.loadedLevelName);
		Player.Run("dfclick StartTabBtn");
		WalkUntil("A", () => CritterEscape.GameplayEnded);
		Player.Run("frames 110");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Level1", xmtransLoading.loadTo);
		// The crystal count goes from "0" to "3" across the three training levels, and the
		// tutorial flag is saved through PreviewLabs preferences, not Unity's.
		Assert.Equal("3", xmGameData.currentCrystal);
		Assert.Equal(1, PlayerPrefs.GetInt("CLP3"));
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("FLE_completeTutorial"));
	}

	[Fact]
	public void LoadingShowsThreeSlidesThenLoadsItsLevel()
	{
		xmtransLoading.loadTo = "Level5";
		Play.FirstLaunch("Loading");
		dfSprite slide = GameObject.Find("Slide").GetComponent<dfSprite>();
		Player.Run("frames 60");
		// Each slide's frame wait is measured from the end of the previous run, so the checks land
		// after 60, 150 and 270 frames in all.
		Assert.Equal("1", slide.SpriteName);
		Player.Run("frames 90");
		Assert.Equal("2", slide.SpriteName);
		Player.Run("frames 120");
		Assert.Equal("3", slide.SpriteName);
		Assert.Equal("Loading", Application.loadedLevelName);
		Player.Run("frames 35");
		Assert.Equal("Level5", Application.loadedLevelName);
	}

	[Fact]
	public void CutsceneMarksTheComicSavesAndGoesOn()
	{
		CritterEscape.CutsceneToLoad = "IntroCutscene";
		CritterEscape.IsMediaCutscene = false;
		Play.FirstLaunch("CutsceneLoader");
		Player.Run("frames 10");
		// A non-media cutscene goes on to the Menu scene within ten frames and saves the LUMP key,
		// without marking comic 1 as seen.
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(PlayerPrefs.HasKey("LUMP"));
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("MC1"));

		HelpScreen.IsFirstPlay = true;
		// Loading the intro movie marks comic 1 as seen and clears the first-play flag. It also
		// sends play to the MainMenu scene with ChapterSelect as the default menu.
		CritterEscape.LoadCutScene("CritterEscape_Intro.mp4");
		Player.Run("frames 10");
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("MC1"));
		Assert.False(HelpScreen.IsFirstPlay);
		Assert.Equal(0, CritterEscape.CurrentChapter);
		Assert.Equal("ChapterSelect", CritterEscape.DefaultMenu);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ProgressIsKeptAcrossARestart()
	{
		ChooseLevel(1, 1);
		Play.FirstLaunch("Level1");
		Player.Run("frames 10");
		// Walks right past x = 15 and then up until the level ends, the route that finishes level
		// 1.
		WalkUntil("D", () => CritterEscape.Player.transform.position.x > 15f);
		WalkUntil("W", () => CritterEscape.GameplayEnded);
		Player.Run("frames 70");
		// Finishing level 1 writes 5 into slot 2 of the chapter data, which marks level 2 as
		// opened.
		Assert.Equal(5, xmGameData.chapter1LevelDatas[2]);
		int stars = xmGameData.level1StarNum[1];
		Assert.True(stars >= 1);
		Player.Run("quit");

		// These values are zeroed after quitting, so matching them after the Menu boot proves they
		// were reloaded from storage.
		xmGameData.level1StarNum[1] = 0;
		xmGameData.chapter1LevelDatas[2] = 0;
		CritterEscape.LevelData = null;
		HelpScreen.IsFirstPlay = false;
		Player.Boot("Menu", false);
		Assert.Equal(stars, xmGameData.level1StarNum[1]);
		Assert.Equal(5, xmGameData.chapter1LevelDatas[2]);
		// Only level 1 has stars, so the star label equals that level's stars over 396.
		Assert.Equal(stars + "/396", GameObject.Find("StarsLabel").GetComponent<dfLabel>().Text);
		Assert.Equal(1, CritterEscape.LevelData["L1"]["L"]);
		Assert.Equal(1, PlayerPrefs.GetInt("RVWCTR"));
		Assert.False(HelpScreen.IsFirstPlay);
	}

	[Fact]
	public void ChallengeScoreAndAchievementFlags()
	{
		ChooseLevel(1, 1);
		Play.FirstLaunch("Level1");
		CritterEscape.TimesSeenByEnemies = 0;
		CritterEscape.FoundHiddenItem = true;
		CritterEscape.CheckForAchievement();
		// No sightings plus the hidden item give the top challenge score, 3.
		Assert.Equal(3, CritterEscape.LevelData["L1"]["A"]);
		Assert.True(CritterEscape.GotAchievement);

		CritterEscape.TimesSeenByEnemies = 2;
		CritterEscape.FoundHiddenItem = false;
		CritterEscape.GotAchievement = false;
		CritterEscape.CheckForAchievement();
		// A weaker second run leaves the saved score at 3, so the score is never lowered.
		Assert.Equal(3, CritterEscape.LevelData["L1"]["A"]);
		Assert.False(CritterEscape.GotAchievement);

		AchievementsManager.CheckForAchievement("WelkGuardsKOd", 50);
		// The 160 frames let the achievement update list drain. After it, AC6 is saved, AC7 is
		// not, and the list is empty.
		Player.Run("frames 160");
		Assert.Equal(1, PlayerPrefs.GetInt("AC6"));
		Assert.Equal(0, PlayerPrefs.GetInt("AC7"));
		Assert.Empty(AchievementsManager.AchievementUpdateList);

		AchievementsManager.CheckForAchievement("KOdByWelkGuard", 50);
		Player.Run("frames 160");
		Assert.Equal(1, PlayerPrefs.GetInt("AC8"));
	}

	[Fact]
	public void TallyUnlocksTheBonusLevelAndChapterAndBothAreKeptAfterARestart()
	{
		ChooseLevel(1, 1);
		Play.FirstLaunch("Level1");
		for (int i = 2; i <= 12; i++)
		{
			// Levels 2 to 12 are given top scores first, so that scoring level 1 finishes the
			// tally.
			CritterEscape.LevelData["L" + i]["A"] = 3;
		}
		CritterEscape.TimesSeenByEnemies = 0;
		CritterEscape.FoundHiddenItem = true;
		CritterEscape.CheckForAchievement();
		// The tally opens bonus level 133, not 134, and level 36, the first of the next chapter.
		Assert.True(CritterEscape.UnlockedBonusLevel);
		Assert.True(CritterEscape.UnlockedNewChapter);
		Assert.Equal(1, CritterEscape.LevelData["L133"]["L"]);
		Assert.Equal(0, CritterEscape.LevelData["L134"]["L"]);
		Assert.Equal(1, CritterEscape.LevelData["L36"]["L"]);
		Player.Run("quit");

		CritterEscape.LevelData = null;
		Player.Boot("Menu", false);
		Assert.Equal(3, CritterEscape.LevelData["L1"]["A"]);
		Assert.Equal(1, CritterEscape.LevelData["L36"]["L"]);
		Assert.Equal(1, CritterEscape.LevelData["L133"]["L"]);
		// Twelve levels at 3 each give 36, counted again after a restart.
		Assert.Equal(36, CritterEscape.GetAchievementCount());
	}

	[Fact]
	public void MenuLabelsShowTheirLocalisedText()
	{
		Play.FirstLaunch("Menu");
		Assert.Equal("Store", GameObject.Find("Btn_Store").transform.Find("Caption").GetComponent<dfLabel>().Text);
		Assert.Equal("Sign up", GameObject.Find("Btn_Sign").transform.Find("Caption").GetComponent<dfLabel>().Text);
	}

	[Fact]
	public void PasswordGateOpensNoMenuAndRefusesAnyPassword()
	{
		StartMenuController.PasswordAccepted = false;
		CritterEscape.DefaultMenu = "StartMenu";
		Play.FirstLaunch("Level1");
		Player.Run("frames 2");
		Assert.Equal("HUD", CritterEscape.CurrentMenu);
		// Loading MainMenu while the password is not accepted opens no menu, so CurrentMenu
		// becomes "NONE" and no HUD atlas is drawn.
		Assert.DoesNotContain("HUDAtlas", Player.Run("load MainMenu\nframes 30\nscreen"));
		Assert.Equal("NONE", CritterEscape.CurrentMenu);
		Assert.Contains("You must enter a password to play.", Player.Run("key Return"));
		PasswordProtection gate = GameObject.Find("PasswordProtection").GetComponent<PasswordProtection>();
		// The typed password is a private field, so reflection sets it. An invalid entry clears it
		// back to an empty string.
		FieldInfo typed = typeof(PasswordProtection).GetField("passwordInput", BindingFlags.Instance | BindingFlags.NonPublic);
		typed.SetValue(gate, "letmein");
		Assert.Contains("Invalid Password.", Player.Run("key Return"));
		Assert.Equal("", typed.GetValue(gate));
		Assert.False(StartMenuController.PasswordAccepted);
	}

	[Fact]
	public void MessagesLuckyBoxBannerQuitDialogAndDeviceCalls()
	{
		ChooseLevel(1, 1);
		xmGameData.gameItem1Num = 0;
		xmGameData.currentCoins = "0";
		xmGameData.currentCrystal = "0";
		Play.FirstLaunch("Level1");
		string message = Player.Run("frames 5\ndfclick BuyItem1\nscreen");
		Assert.Contains("dfLabel MessageLeftLabel \"返回\"", message);
		Assert.Contains("dfLabel MessageRightLabel \"确定\"", message);
		Player.Run("dfclick MessageLeft");
		// Closing the message with its left button hides the panel and leaves the time scale at 1.
		Assert.False(GameObject.Find("MessagePanel").GetComponent<dfPanel>().IsVisible);
		Assert.Equal(1f, Time.timeScale);

		xmGameUI.instance.ToPage(xmGameUI.GameUIType.LuckyBox2);
		// With the lucky-box page and the 13 gift flag set, one crystal purchase grants 100
		// crystals and 200 coins and saves LuckyBox1.
		xmGameUI.instance.is13Gift = true;
		xmStoreSDK.instance.RaiseSuccessForTest("buyCrystal1Success");
		Assert.Equal("100", xmGameData.currentCrystal);
		Assert.Equal("200", xmGameData.currentCoins);
		Assert.Equal(5, PlayerPrefs.GetInt("LuckyBox1"));
		string box = Player.Run("frames 1\nscreen");
		Assert.Contains("购买成功！", box);
		// The success message shows only the left button.
		Assert.DoesNotContain("MessageRightLabel", box);
		Player.Run("dfclick MessageLeft");
		Assert.True(xmGameUI.instance.gameUIPanel[(int)xmGameUI.GameUIType.HUD].IsVisible);
		Assert.False(GameObject.Find("MessagePanel").GetComponent<dfPanel>().IsVisible);

		xmGameMessage.instance.StartCoroutine("OutMessage", "Welcome back");
		Assert.Contains("dfLabel GameMessageLabel \"Welcome back\"", Player.Run("frames 5\nscreen"));
		Assert.True(xmGameMessage.instance.messageOut.IsPlaying);

		// Capture collects the log written while the callback runs, so the analytics call can be
		// matched to this purchase alone.
		Assert.Contains(".OnEventGetProps(\"99\", 99, 6, 1, 1)", Player.Capture(() => xmStoreSDK.instance.RaiseSuccessForTest("buyCharacter2Success")));
		Assert.Equal(5, xmGameData.rolesPlayerHave[3]);
		Assert.Contains(".CompleteGame(\"1\", 1, 2)", Player.Capture(xmAnalysis.tw_CompleteGame));

		string menu = Player.Run("load Menu\nframes 2\nscreen");
		Assert.Contains(".FirstInit(", menu);
		Assert.DoesNotContain("是否确定退出游戏", menu);
		GameObject.Find("QuitCtrl").GetComponent<QuitCtrl>().canShow = true;
		// Setting canShow draws the quit dialog on the next frame. A click at 520,330 closes it,
		// and a click at 400,330 after a reload ends the player.
		Assert.Contains("gui: label \"是否确定退出游戏？\"", Player.Run("frames 1\nscreen"));
		Assert.DoesNotContain("是否确定退出游戏", Player.Run("click 520 330\nframes 1\nscreen"));
		Player.Run("load Menu\nframes 2");
		GameObject.Find("QuitCtrl").GetComponent<QuitCtrl>().canShow = true;
		Player.Run("frames 1\nclick 400 330");
		Assert.True(Player.Finished);
	}
}
