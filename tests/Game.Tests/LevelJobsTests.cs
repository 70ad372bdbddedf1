/*
 * Drives whole levels through the PlayerHost script runner. Each test resets state and boots a
 * scene, sends commands with Player.Run (frames, hold, key, drag, scroll, dfclick, load, screen),
 * then asserts on game statics, PlayerPrefs and the text that screen prints. The helpers turn
 * distances into frame counts from the player's speed. The tests share static game state, so each
 * one sets what it needs before booting.
 */
using PlayerHost;
using UnityEngine;
using Xunit;

public class LevelJobsTests
{
	/// <summary>
	/// Clears PlayerPrefs and level data and gives all four items the same count. It then chooses
	/// the control scheme through the GameCtrl pref and sets chapter, level and chapter-level
	/// numbers. It boots the scene and returns the printed output of the boot plus 40 frames. In
	/// these tests GameCtrl 2 lets keys walk the player, and 1 picks path drawing, where keys leave
	/// it still.
	/// </summary>
	static string StartLevel(string scene, int chapter, int levelId, int chapterLevel, int gameCtrl, int items = 0)
	{
		PlayerPrefs.DeleteAll();
		xmGameData.ResetLevelData();
		xmGameData.gameItem1Num = items;
		xmGameData.gameItem2Num = items;
		xmGameData.gameItem3Num = items;
		xmGameData.gameItem4Num = items;
		PlayerPrefs.SetInt("GameCtrl", gameCtrl);
		xmGameData.selectChapterNum = chapter;
		xmGameData.selectLevelNum = levelId;
		xmGameData.selectChapterLevelNum = chapterLevel;
		CritterEscape.ActiveHat = "Basic";
		CritterEscape.LastZoomLevel = 2f;
		return Player.Boot(scene, false) + Player.Run("frames 40");
	}

	static string StartLevel(int gameCtrl, int items = 0)
	{
		return StartLevel("Level1", 1, 1, 1, gameCtrl, items);
	}

	static bool PageShown(xmGameUI.GameUIType page)
	{
		return xmGameUI.instance.gameUIPanel[(int)page].IsVisible;
	}

	/// <summary>
	/// Frames needed to cover a distance at 30 frames per second, using speed plus bonus and
	/// rounding to the nearest frame: with a total speed of 10, 5 units take 5 * 30 / 10 = 15
	/// frames.
	/// </summary>
	static int FramesFor(float units)
	{
		CEPlayer p = CritterEscape.Player;
		return (int)System.Math.Round(units * 30f / (p.Speed + p.BonusSpeed));
	}

	static void Walk(string key, float units)
	{
		Player.Run("hold " + key + " " + FramesFor(units));
	}

	/// <summary>
	/// Runs one frame at a time until done() holds or maxFrames have run, then asserts it, so a
	/// timeout shows as a failed assertion.
	/// </summary>
	static void RunUntil(System.Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
		{
			Player.Run("frames 1");
		}
		Assert.True(done());
	}

	[Fact]
	public void B1_LevelChosenInTheMenuSpawnsThePlayerWithCameraHudThemeAndFadesIn()
	{
		// Starts from the menu with the sign-in menu not yet opened, clicks through to chapter 1's
		// first level, and waits up to 400 frames for Level1 to load.
		PlayerPrefs.DeleteAll();
		xmGameData.ResetLevelData();
		CritterEscape.ActiveHat = "Basic";
		Menu.currentPage = Menu.MenuPageType.Menu;
		Menu.isOpenedSignMenu = false;
		Play.FirstLaunch("Menu");
		Player.Run("frames 30\ndfclick Btn_SignBack\ndfclick Btn_SelectChapter\ndfclick Chapter1\nframes 10\ndfclick Btn_LevelItem1");
		RunUntil(() => Application.loadedLevelName == "Level1", 400);

		// On the first frame the player is at (0, 1, 0) and a full-screen 960x640 fader is fully
		// opaque. Thirty frames later it has faded to 0 and is no longer drawn.
		string first = Player.Run("frames 1\nscreen");
		Assert.Equal(new Vector3(0f, 1f, 0f), CritterEscape.Player.transform.position);
		Assert.NotNull(Camera.main.GetComponent<CameraController>());
		Assert.Equal("HUD", CritterEscape.CurrentMenu);
		Assert.True(PageShown(xmGameUI.GameUIType.HUD));
		Assert.Same(CritterEscape.sChapter1, CritterEscape.Game.ActiveTheme.clip);
		Assert.Equal(CritterEscape.ControlSchemes.PathDrawing, CritterEscape.ControlScheme);
		Assert.NotNull(CritterEscape.ActiveLineDrawer);
		Assert.Contains("HUDAtlas_GRAPHIC_PauseButton", first);
		Assert.Contains("HUDAtlas_GRAPHIC_Fader (x:0.00, y:0.00, width:960.00, height:640.00) alpha 1.00", first);

		string later = Player.Run("frames 30\nscreen");
		Assert.Equal(0f, CritterEscape.LevelFadeAlpha);
		Assert.DoesNotContain("HUDAtlas_GRAPHIC_Fader", later);
		Assert.True(CritterEscape.GameplayActive);
	}

	[Fact]
	public void TrainingLevelOpensOnItsTitleWithTimeStoppedUntilStarted()
	{
		// Chapter 0 with training number 1 opens on a start title with time stopped and the bottom
		// panel hidden. StartTabBtn sets the time scale back to 1 and lets keys move the player.
		xmStartTabPanel.trainingNum = 1;
		string shown = StartLevel("Level1", 0, 1, 1, 2) + Player.Run("screen");
		Assert.Contains("dfPanel StartTitle", shown);
		Assert.Contains("新手训练-1", shown);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(xmGameUI.instance.buttomPanel.IsVisible);

		Player.Run("dfclick StartTabBtn");
		Walk("D", 5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(PageShown(xmGameUI.GameUIType.HUD));
		Assert.True(CritterEscape.Player.transform.position.x > 4f);
	}

	[Fact]
	public void B2_KeysWalkThePlayerUnlessAPathIsDrawn()
	{
		// With GameCtrl 2, holding D and then up for 5 units each puts the player near x 5, z 5.
		// With GameCtrl 1 the same keys leave x at 0.
		StartLevel(2);
		Walk("D", 5f);
		Walk("up", 5f);
		Vector3 p = CritterEscape.Player.transform.position;
		Assert.InRange(p.x, 4.5f, 6f);
		Assert.InRange(p.z, 4.5f, 6f);

		StartLevel(1);
		Walk("D", 5f);
		Assert.Equal(0f, CritterEscape.Player.transform.position.x);
	}

	[Fact]
	public void JoystickDragWalksTowardTheDrag_AFlickKeepsGoingAndALongHoldStopsOnRelease()
	{
		// A 30-frame drag right from the screen centre (480, 320) walks the player along +x, and
		// it stops on release. A short 8-frame drag toward the top of the screen is a flick, so
		// ContinueMoving stays set and the player goes on along +z.
		CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
		StartLevel(0);
		Player.Run("drag 480 320 600 320 30");
		Vector3 held = CritterEscape.Player.transform.position;
		Assert.True(held.x > 4f, "moved " + held);
		Assert.InRange(held.z, -0.5f, 0.5f);
		Player.Run("frames 15");
		Assert.Equal(held.x, CritterEscape.Player.transform.position.x, 1);

		Player.Run("drag 480 320 480 240 8");
		float released = CritterEscape.Player.transform.position.z;
		Player.Run("frames 15");
		Assert.True(CritterEscape.ContinueMoving);
		Assert.True(CritterEscape.Player.transform.position.z > released + 4f);
	}

	[Fact]
	public void DrawnPathIsWalkedByThePlayer()
	{
		StartLevel(1);
		Assert.Equal(0f, CritterEscape.Player.BonusSpeed);
		LineDrawer drawer = CritterEscape.ActiveLineDrawer;

		// A drag toward the upper left draws a path ending beyond x -15 and z 15. The walk length
		// is summed from the player to the first point and then along every segment, and 10 frames
		// are added as slack.
		Player.Run("drag 480 320 250 150 20");
		Assert.True(drawer.Path.Count > 3);
		Vector3 end = drawer.Path[drawer.Path.Count - 1];
		Assert.True(end.x < -15f && end.z > 15f, "path ends at " + end);

		float length = (drawer.Path[0] - CritterEscape.Player.transform.position).magnitude;
		for (int i = 1; i < drawer.Path.Count; i++)
		{
			length += (drawer.Path[i] - drawer.Path[i - 1]).magnitude;
		}
		Player.Run("frames " + (FramesFor(length) + 10));
		Vector3 p = CritterEscape.Player.transform.position;
		// The player's height is replaced by 1, and the result must be within 4 units of the
		// path's last point.
		Assert.True((new Vector3(p.x, 1f, p.z) - end).magnitude < 4f, "player at " + p + ", path end " + end);
		Assert.Equal(1f, Time.timeScale);

		StartLevel(1);
		drawer = CritterEscape.ActiveLineDrawer;
		// A box on the static-objects layer is added before drawing. A second drag starting where
		// the first ended must give a path whose second point is within 5 units of the first
		// path's end.
		BoxCollider wall = new GameObject("Wall").AddComponent<BoxCollider>();
		wall.gameObject.layer = REGame.StaticObjectsLayer;
		wall.center = new Vector3(-6f, 1f, 6f);
		wall.size = new Vector3(3f, 4f, 3f);
		Player.Run("drag 480 320 250 150 20");
		end = drawer.Path[drawer.Path.Count - 1];
		Player.Run("drag 250 150 200 100 20");
		Assert.True((drawer.Path[1] - end).magnitude < 5f, "second path " + string.Join(" ", drawer.Path));
	}

	[Fact]
	public void B3_CameraFollowsThePlayerAndScrollZoomStaysWithinItsLimits()
	{
		StartLevel(2);
		// After walking right, the camera's x stays within 1 unit of the player's. From zoom 2
		// (set in StartLevel), scroll -0.5 gives 2.5. A scroll of -10 stops at 5 and 10 stops at
		// 2, and at zoom 5 the camera rises more than 10 units.
		Player.Run("hold D 30\nframes 40");
		Assert.InRange(Camera.main.transform.position.x - CritterEscape.Player.transform.position.x, -1f, 1f);

		Player.Run("scroll -0.5");
		Assert.Equal(2.5f, CritterEscape.LastZoomLevel, 3);
		Player.Run("scroll -10");
		Assert.Equal(5f, CritterEscape.LastZoomLevel);
		float near = Camera.main.transform.position.y;
		Player.Run("frames 40");
		Assert.True(Camera.main.transform.position.y > near + 10f);
		Player.Run("scroll 10");
		Assert.Equal(2f, CritterEscape.LastZoomLevel);
	}

	[Fact]
	public void B4_EachItemActsAndUsesACount_WithNoneLeftTheStoreIsOffered()
	{
		// With one use each, items 1 to 3 together give bonus speed 13, stealth and hulk modes,
		// and their counts fall to 0. Using an empty item pauses play with a shortage message
		// whose right button opens the store, and leaving the store resumes play. Item 4 raises
		// the bonus to 17, and while it is active an empty item shows no message.
		StartLevel(2, 1);
		Assert.Equal("1", xmGameUI.instance.UIItem1Number.Text);
		CEPlayer player = CritterEscape.Player;

		Player.Run("dfclick BuyItem1\ndfclick BuyItem2\ndfclick BuyItem3");
		Assert.Equal(13f, player.BonusSpeed);
		Assert.True(player.StealthMode);
		Assert.True(player.HulkMode);
		Assert.Equal("0", xmGameUI.instance.UIItem1Number.Text);
		Assert.Equal(0, xmGameData.gameItem3Num);

		string refused = Player.Run("dfclick BuyItem1\nscreen");
		Assert.Contains("道具不足", refused);
		Assert.False(CritterEscape.GameplayActive);
		Assert.Contains("dfLabel ItemName \"隐身\"", Player.Run("dfclick MessageRight\nscreen"));
		Assert.True(PageShown(xmGameUI.GameUIType.Store));
		Player.Run("dfclick StoreBack");
		Assert.True(CritterEscape.GameplayActive);

		Player.Run("dfclick BuyItem4");
		Assert.True(player.MightyMuckActive);
		Assert.Equal(17f, player.BonusSpeed);
		Assert.Equal("0", xmGameUI.instance.UIItem4Number.Text);
		Assert.DoesNotContain("道具不足", Player.Run("dfclick BuyItem2\nscreen"));
	}

	[Fact]
	public void B5_PauseStopsTimeAndPlay_ResumeRestoresThem_MusicTogglesInPause()
	{
		// Pause sets the time scale to 0, so held keys do nothing. The first PauseMusic click
		// saves musicvolume 1 and plays the theme at volume 1, and the second click mutes it.
		// Resume restores time and movement.
		StartLevel(2);
		Player.Run("dfclick Pause");
		Walk("D", 5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(CritterEscape.GameplayActive);
		Assert.True(PageShown(xmGameUI.GameUIType.Pause));
		Assert.Equal(0f, CritterEscape.Player.transform.position.x);

		Player.Run("dfclick PauseMusic");
		Assert.Equal(1, PlayerPrefs.GetInt("musicvolume"));
		Assert.Equal(1f, CritterEscape.Game.ActiveTheme.volume);
		Player.Run("dfclick PauseMusic");
		Assert.Equal(0f, CritterEscape.Game.ActiveTheme.volume);

		Player.Run("dfclick Resume");
		Walk("D", 5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(CritterEscape.GameplayActive);
		Assert.True(CritterEscape.Player.transform.position.x > 4f);
	}

	[Fact]
	public void SwitchingJoystickOrPathInPauseChangesTheControlsAndTheHelpPage()
	{
		StartLevel(1);
		GameObject main = GameObject.Find("Main");
		Assert.NotNull(main.GetComponent<LineDrawer>());

		// Picking the joystick in pause saves GameCtrl 2 and removes Main's LineDrawer while time
		// stays stopped. PathFinding saves 1 and adds the drawer back, and each help page shows
		// its own text. The last line checks that the re-added drawer is removed again.
		string help = Player.Run("dfclick Pause\ndfclick Joystick\ndfclick Help\nscreen");
		Assert.Equal(CritterEscape.ControlSchemes.JoystickFixed, CritterEscape.ControlScheme);
		Assert.Equal(2, PlayerPrefs.GetInt("GameCtrl"));
		Assert.Null(main.GetComponent<LineDrawer>());
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("HelpLabel \"转动手指控制方向\"", help);

		help = Player.Run("dfclick HelpBack\ndfclick PathFinding\ndfclick Help\nscreen");
		Assert.Equal(CritterEscape.ControlSchemes.PathDrawing, CritterEscape.ControlScheme);
		Assert.Equal(1, PlayerPrefs.GetInt("GameCtrl"));
		Assert.NotNull(main.GetComponent<LineDrawer>());
		Assert.Contains("HelpLabel \"手指画线移动角色\"", help);

		Player.Run("dfclick HelpBack\ndfclick PathFinding\ndfclick Joystick");
		Assert.Null(main.GetComponent<LineDrawer>());
	}

	[Fact]
	public void B6_FinishPadShowsTheEndScreenSavesStarsAndOpensTheNextLevel()
	{
		// Walking 16 units right and 16 up reaches the finish pad. The end page shows, level 1
		// gets 2 stars in level1StarNum[1] and in the xmStar1_1 pref, and xmOpen1_2 is saved as 5.
		// In the menu, level 2 is then unlocked, level 3 is still locked, and clicking level 2
		// loads it.
		StartLevel(2);
		Walk("D", 16f);
		Walk("W", 16f);
		Player.Run("frames 70");
		Assert.True(PageShown(xmGameUI.GameUIType.End));
		Assert.Equal(2, xmGameData.level1StarNum[1]);
		Assert.Equal(2, PlayerPrefs.GetInt("xmStar1_1"));
		Assert.Equal(5, PlayerPrefs.GetInt("xmOpen1_2"));

		Menu.currentPage = Menu.MenuPageType.Menu;
		Menu.isOpenedSignMenu = true;
		Player.Run("load Menu\nframes 10\ndfclick Btn_SelectChapter\ndfclick Chapter1\nframes 10");
		Assert.False(GameObject.Find("Btn_LevelItem2").GetComponent<xmLevelItem>().isLock);
		Assert.True(GameObject.Find("Btn_LevelItem3").GetComponent<xmLevelItem>().isLock);
		Player.Run("dfclick Btn_LevelItem2\nframes 2");
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void ChapterFiveFinishShowsTheSecondEndScreenAndGivesItsCrystalsOnce()
	{
		// Chapter 5 shows the second end screen. The rerun boots without StartLevel, so prefs
		// persist, and the crystal count must still be 25.
		StartLevel("Level109", 5, 109, 1, 2);
		Walk("D", 16f);
		Walk("W", 16f);
		Player.Run("frames 5");
		Assert.True(PageShown(xmGameUI.GameUIType.End2));
		Assert.Equal(1, xmGameData.level5StarNum[1]);
		Assert.Equal("25", xmGameData.currentCrystal);

		Player.Boot("Level109", false);
		Player.Run("frames 40");
		Walk("D", 16f);
		Walk("W", 16f);
		Player.Run("frames 5");
		Assert.True(PageShown(xmGameUI.GameUIType.End2));
		Assert.Equal("25", xmGameData.currentCrystal);
	}

	[Fact]
	public void B7_SlicedByTheLaserGridTheLevelFailsFadesOutAndReloads()
	{
		StartLevel(2);
		CEPlayer first = CritterEscape.Player;
		// Walking into the laser grid kills the player. Within 90 frames the fader is opaque, and
		// within 120 more the level reloads: there is a new player at the spawn point, one more
		// restart is counted, and the fade-in is running.
		float restarts = CritterEscape.LevelsRestartedThisSession;
		Walk("A", 8f);
		Walk("S", 8f);
		Assert.True(first.HasDied);

		RunUntil(() => CritterEscape.LevelFadeAlpha >= 1f, 90);
		Assert.Contains("HUDAtlas_GRAPHIC_Fader (x:0.00, y:0.00, width:960.00, height:640.00) alpha 1.00", Player.Run("screen"));
		RunUntil(() => CritterEscape.Player != first, 120);
		Assert.Equal(restarts + 1, CritterEscape.LevelsRestartedThisSession);
		Assert.Equal(new Vector3(0f, 1f, 0f), CritterEscape.Player.transform.position);
		Assert.False(CritterEscape.Player.HasDied);
		Assert.True(CritterEscape.LevelFadeIn);
	}

	[Fact]
	public void B8_KeyHTogglesTheHudAndKeyMTogglesTheMusic()
	{
		StartLevel(2);
		Assert.Contains("HUDAtlas_GRAPHIC_PauseButton", Player.Run("screen"));
		Assert.DoesNotContain("HUDAtlas_GRAPHIC_PauseButton", Player.Run("key H\nscreen"));
		Assert.True(HUD.HideHudElements);
		Assert.Contains("HUDAtlas_GRAPHIC_PauseButton", Player.Run("key H\nscreen"));

		// The stored volume is set to 0 and music is then switched on from the pause page. After
		// that, each M press mutes the theme or brings back the same nonzero volume.
		CritterEscape.StoredMusicVolume = 0f;
		Player.Run("dfclick Pause\ndfclick PauseMusic\ndfclick Resume");
		float on = CritterEscape.Game.ActiveTheme.volume;
		Assert.True(on > 0f);
		Player.Run("key M");
		Assert.Equal(0f, CritterEscape.Game.ActiveTheme.volume);
		Player.Run("key M");
		Assert.Equal(on, CritterEscape.Game.ActiveTheme.volume);
	}
}
