/*
 * Drives the real menu scene through the player host and checks what each menu job leaves behind.
 * It checks saved preferences, static game state, widget text, opacity and visibility, and the log
 * text returned by each run. Each test starts from cleared preferences through Play.FirstLaunch,
 * then sets saved keys and boots again to play a later launch. FreshMenuSession must come first in
 * most tests: static Menu fields live across tests in one process, and clearing preferences does
 * not reset them.
 */
using PlayerHost;
using UnityEngine;
using Xunit;

public class MenuJobsTests
{
	/// <summary>
	/// Resets the static page, sign-menu and quit flags to a first-menu state, because statics keep
	/// whatever the previous test left in them.
	/// </summary>
	static void FreshMenuSession()
	{
		Menu.currentPage = Menu.MenuPageType.Menu;
		Menu.isOpenedSignMenu = true;
		Menu.isQuitShow = false;
	}

	static T Find<T>(string name) where T : Component
	{
		// GameObject.Find returns null for a missing or inactive object, so a wrong name fails the
		// test with a NullReferenceException rather than a failed assertion.
		return GameObject.Find(name).GetComponent<T>();
	}

	static bool PageShown(Menu.MenuPageType page)
	{
		// Indexes the panel array by the enum's integer value, so it only works while menuPanels
		// is ordered to match MenuPageType.
		return Menu.instance.menuPanels[(int)page].IsVisible;
	}

	static int Count(string text, string part)
	{
		// Splitting on the part gives one more piece than there are matches: "a x a" split on "a"
		// gives three pieces, so the count is 2. Overlapping matches are not counted.
		return text.Split(part).Length - 1;
	}

	[Fact]
	public void A1_StartPlaysTheIntroOnceThenLoadsMenu()
	{
		// The log from booting and from the frames that follow is joined, so the intro movie
		// request can be found whichever step wrote it.
		string first = Play.FirstLaunch("Start") + Player.Run("frames 40");
		Assert.Contains("PlayFullScreenMovie movies.mp4", first);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(PlayerPrefs.HasKey("isStartPlay"));

		// Preferences are not cleared here, so the isStartPlay key saved by the first launch is
		// still set, and the intro must be skipped.
		string second = Player.Boot("Start", false) + Player.Run("frames 40");
		Assert.DoesNotContain("PlayFullScreenMovie", second);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void A2_MainMenuShowsStarsPlaysStartThemeAndRecordsFirstPlay()
	{
		FreshMenuSession();
		// Two frames let the menu finish starting before labels and music are read.
		string output = Play.FirstLaunch("Menu") + Player.Run("frames 2");
		// Cleared preferences hold no star keys, so the total shows 0.
		Assert.Equal("0/396", Menu.instance.currentAllStarsLabel.Text);
		Assert.Equal(CritterEscape.sStartMenu, CritterEscape.Game.ActiveTheme.clip);
		Assert.Equal(1f, CritterEscape.Game.ActiveTheme.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("musicvolume"));
		Assert.Equal(5, PlayerPrefs.GetInt("GameFirstPlay"));
		Assert.Contains("FirstInit(", output);
		Assert.True(PageShown(Menu.MenuPageType.Menu));
	}

	[Fact]
	public void LaterMenuLoadRestoresMusicOffAndCountsSavedStars()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		// These keys are written after the first launch and before a second boot, so the menu
		// reads them as saved progress from an earlier session.
		PlayerPrefs.SetInt("musicvolume", 0);
		PlayerPrefs.SetInt("xmStar1_1", 3);
		PlayerPrefs.SetInt("xmStar4_2", 2);
		PlayerPrefs.SetInt("xmStar5_1", 1);
		string output = Player.Boot("Menu", false) + Player.Run("frames 2");
		Assert.Equal("5/396", Menu.instance.currentAllStarsLabel.Text);
		Assert.True(CritterEscape.IsMuted);
		Assert.Equal(0f, CritterEscape.Game.ActiveTheme.volume);
		Assert.Equal(0.5f, Menu.instance.musicOpenLabel.Opacity);
		// No FirstInit call appears here: the first launch already recorded the first-play key, so
		// the second boot takes the later-load path.
		Assert.DoesNotContain("FirstInit(", output);
	}

	[Fact]
	public void A3_OptionsToggleMusicAndControlScheme()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		// The 35 frames give the options group time to fade in before its opacity is read.
		Player.Run("frames 2\ndfclick Btn_OptionsStart\nframes 35");
		Assert.Equal(1, PlayerPrefs.GetInt("GameCtrl"));
		Assert.Equal(1f, Find<dfPanel>("OptionGroup").Opacity);

		// Each click flips one setting: music goes off and the control scheme moves from path
		// drawing to the fixed joystick.
		Player.Run("dfclick MusicBt\ndfclick ClickJoystick");
		Assert.Equal(0, PlayerPrefs.GetInt("musicvolume"));
		Assert.Equal(0f, CritterEscape.Game.ActiveTheme.volume);
		Assert.Equal(2, PlayerPrefs.GetInt("GameCtrl"));
		Assert.Equal(CritterEscape.ControlSchemes.JoystickFixed, CritterEscape.ControlScheme);
		// The path-finding button background has alpha 0, which shows that button as not selected.
		Assert.Contains("ClickPathFinding sprite  alpha 1 background 255,255,255,0", Player.Run("screen"));

		// A second click on each control undoes the first, and a second click on the options
		// button fades the group back out to opacity 0.
		Player.Run("dfclick MusicBt\ndfclick ClickPathFinding\ndfclick Btn_OptionsStart\nframes 35");
		Assert.Equal(1f, CritterEscape.Game.ActiveTheme.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("GameCtrl"));
		Assert.Equal(CritterEscape.ControlSchemes.PathDrawing, CritterEscape.ControlScheme);
		Assert.Equal(0f, Find<dfPanel>("OptionGroup").Opacity);
	}

	[Fact]
	public void SavedControlSchemeIsRestoredWhenTheMenuStarts()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		PlayerPrefs.SetInt("GameCtrl", 2);
		// Booting again with GameCtrl set to 2 checks that the saved value is read back at
		// startup. The button alphas of 255 and 0 show which scheme is marked as chosen.
		Player.Boot("Menu", false);
		Player.Run("frames 2");
		Assert.Equal(CritterEscape.ControlSchemes.JoystickFixed, CritterEscape.ControlScheme);
		Assert.Equal(255, Menu.instance.joystickBt.NormalBackgroundColor.a);
		Assert.Equal(0, Menu.instance.pathfindBt.NormalBackgroundColor.a);
	}

	[Fact]
	public void A4_ChapterFillsTheLevelGridAndFirstLevelLoadsThroughLoading()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		PlayerPrefs.SetInt("xmStar1_1", 3);
		PlayerPrefs.SetInt("xmStar1_2", 1);
		Player.Boot("Menu", false);
		// Ten frames give the level grid time to fill in before its items are inspected.
		Player.Run("frames 2\ndfclick Btn_SelectChapter\ndfclick Chapter1\nframes 10");
		Assert.True(PageShown(Menu.MenuPageType.SelectLevel));
		Assert.Equal("Chapter 1", xmLevelSelectPanel.instance.mChapterName.Text);
		xmLevelItem second = Find<xmLevelItem>("Btn_LevelItem2");
		Assert.False(second.isLock);
		Assert.Equal("egg", second.Btbg.BackgroundSprite);
		// A one-star level shows star 1 fully and stars 2 and 3 at half opacity.
		Assert.Equal(new[] { 1f, 0.5f, 0.5f }, new[] { second.stars[1].Opacity, second.stars[2].Opacity, second.stars[3].Opacity });
		Assert.Equal("egg2", Find<xmLevelItem>("Btn_LevelItem3").Btbg.BackgroundSprite);

		// Two clicks to the right move the cover flow from index 0 to 2. At that index the right
		// button is hidden, so 2 is the last page here.
		Player.Run("dfclick SelectLevelPageIndexRight\ndfclick SelectLevelPageIndexRight");
		Assert.Equal(2, xmLevelSelectPanel.instance.coverFlow.selectedIndex);
		Assert.False(Menu.instance.BtnRight.IsVisible);
		Player.Run("dfclick SelectLevelPageIndexLeft");
		Assert.Equal(1, xmLevelSelectPanel.instance.coverFlow.selectedIndex);

		// Level 1 goes through the Loading scene, and loadTo names the scene that Loading will
		// open next.
		Player.Run("dfclick Btn_LevelItem1\nframes 1");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Level1", xmtransLoading.loadTo);
	}

	[Fact]
	public void LockedChapterAndLockedLevelDoNothing()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		// Chapter 2 has not been bought, so the click leaves the chapter page showing.
		Player.Run("frames 2\ndfclick Btn_SelectChapter\ndfclick Chapter2");
		Assert.True(Find<xmChapterItem>("Chapter2").lockSprite.IsVisible);
		Assert.True(PageShown(Menu.MenuPageType.SelectChapter));

		// Level 2 has no stars saved for level 1, so clicking it keeps the Menu scene and the
		// level page.
		Player.Run("dfclick Chapter1\nframes 10\ndfclick Btn_LevelItem2\nframes 2");
		Assert.True(Find<xmLevelItem>("Btn_LevelItem2").isLock);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(PageShown(Menu.MenuPageType.SelectLevel));
	}

	[Fact]
	public void ChapterFiveLevelsOpenByTotalStars()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		// Saves three stars on each of chapter 1's first 19 levels, a total that the chapter 5
		// gate reads.
		for (int i = 1; i <= 19; i++)
		{
			PlayerPrefs.SetInt("xmStar1_" + i, 3);
		}
		Player.Boot("Menu", false);
		Player.Run("frames 2\ndfclick Btn_SelectChapter\ndfclick Chapter5\nframes 10");
		Assert.False(Find<xmLevelItem>("Btn_LevelItem2").isLock);
		Assert.True(Find<xmLevelItem>("Btn_LevelItem3").isLock);
		// With this star total, level 2 of chapter 5 is open, level 3 is locked, and the remaining
		// need is shown on this label.
		Assert.Equal("开启下一关还需要:18", xmLevelSelectPanel.instance.chapter5NextNeed.Text);
		Assert.True(xmLevelSelectPanel.instance.chapter5NextNeed.IsVisible);

		Player.Run("dfclick Btn_BackToChapters\ndfclick Chapter1\nframes 10");
		// The chapter 5 need label is hidden again when another chapter is opened, so it does not
		// carry over.
		Assert.False(xmLevelSelectPanel.instance.chapter5NextNeed.IsVisible);

		Player.Run("dfclick Btn_BackToChapters\ndfclick Chapter5\nframes 10\ndfclick Btn_LevelItem2\nframes 1");
		// Chapter 5 level 2 loads its scene directly, not through the Loading scene.
		Assert.Equal("Level110", Application.loadedLevelName);
	}

	[Fact]
	public void ReturningToTheMenuReopensTheLevelPageWithTheSelectTheme()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		// "load Menu" reloads the scene from the level page, as happens on a return from play. The
		// 35 frames let the level panel fade in.
		Player.Run("frames 2\ndfclick Btn_SelectChapter\ndfclick Chapter1\nframes 10\nload Menu\nframes 35");
		Assert.True(PageShown(Menu.MenuPageType.SelectLevel));
		Assert.Equal(1f, xmLevelSelectPanel.instance.levelPanel.Opacity);
		Assert.Equal("egg", Find<xmLevelItem>("Btn_LevelItem1").Btbg.BackgroundSprite);
		Assert.Equal(CritterEscape.sSelectMenu, CritterEscape.Game.ActiveTheme.clip);
		// The panel that is shown and the currentPage static differ after the reload: the static
		// still holds Menu.
		Assert.Equal(Menu.MenuPageType.Menu, Menu.currentPage);
	}

	[Fact]
	public void A5_StoreShowsPricesAndStatesAndNothingIsGrantedUnpaid()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		// Thirty frames let the characters tab finish switching before prices are read.
		Player.Run("frames 2\ndfclick ToStore\ndfclick Tab_characters\nframes 30");
		Assert.True(PageShown(Menu.MenuPageType.Store));
		Assert.Equal(1, Menu.instance.tabStrip.SelectedIndex);
		Assert.Equal(xmGameData.storeItemsPrice[1] + "金币", GameObject.Find("StoreItem1").GetComponent<xmStoreItem>().ItemStateLabel.Text);
		xmStoreCharacterItem first = Find<xmStoreCharacterItem>("StoreCharacter1");
		xmStoreCharacterItem second = Find<xmStoreCharacterItem>("StoreCharacter2");
		Assert.Equal("使用中", first.ButtonStateLabel.Text);
		Assert.Equal("888金币", second.ItemStateLabel.Text);
		Assert.Equal("解锁", second.ButtonStateLabel.Text);
		// The log shows that the purchase was not paid, and the checks after it show that no
		// character, coins or unlock label changed without a paid result.
		Assert.Contains("Character1 not paid", Player.Run("dfclick BuyCharacter1\nframes 10"));
		Assert.Equal("解锁", second.ButtonStateLabel.Text);
		Assert.Equal(0, xmGameData.rolesPlayerHave[2]);
		Assert.Equal("0", xmGameData.currentCoins);

		Player.Run("dfclick StoreBack");
		Assert.True(PageShown(Menu.MenuPageType.Menu));
	}

	[Fact]
	public void RaisedPurchaseSuccessGrantsTheCharacterAndTheChapter()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		Player.Run("frames 2\ndfclick ToStore");
		// Raising the success callbacks directly stands in for a paid purchase, so the grant path
		// runs without any store.
		xmStoreSDK.instance.RaiseSuccessForTest("buyCharacter1Success");
		xmStoreSDK.instance.RaiseSuccessForTest("buyChapter2Success");
		Player.Run("frames 10");
		Assert.Equal("使用", Find<xmStoreCharacterItem>("StoreCharacter2").ButtonStateLabel.Text);
		Assert.False(Find<xmChapterItem>("Chapter2").lockSprite.IsVisible);
		// Buying chapter 2 saves its lock key as 5, the same value this code uses elsewhere to
		// mark a flag as set.
		Assert.Equal(5, PlayerPrefs.GetInt("xmChapterLock2"));

		Player.Run("dfclick StoreBack\ndfclick Btn_SelectChapter\ndfclick Chapter2\nframes 10");
		Assert.Equal("Chapter 2", xmLevelSelectPanel.instance.mChapterName.Text);
		Player.Run("dfclick Btn_LevelItem1\nframes 1");
		// Chapter 2 level 1 maps to scene Level37 and loads directly, not through Loading.
		Assert.Equal("Level37", Application.loadedLevelName);
	}

	[Fact]
	public void A6_GiftCodeAndSignUpOfflineEndInError05()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		Player.Run("frames 2\ndfclick ShowMessage\ndfclick GetGift\nframes 2");
		// With no network, both the gift request and the sign-up request end on the startLoading
		// page with message code 05.
		Assert.True(PageShown(Menu.MenuPageType.startLoading));
		Assert.Equal("05", xmMessageMenu.instance.code);
		Assert.Equal("无法连接网络！", xmMessageMenu.instance.contentLabel.Text);

		// The code is cleared between the two requests, so the second check proves sign-up sets 05
		// again on its own.
		xmMessageMenu.instance.code = string.Empty;
		Player.Run("dfclick Btn_MessageBack\ndfclick Btn_Sign\ndfclick ActivitySignUp\nframes 2");
		Assert.Equal("05", xmMessageMenu.instance.code);
		Assert.True(PageShown(Menu.MenuPageType.startLoading));
	}

	[Fact]
	public void A7_BackKeySavesAndAsksTheDeviceToQuitOnceEveryTwoSeconds()
	{
		FreshMenuSession();
		Play.FirstLaunch("Menu");
		Player.Run("frames 2");
		Assert.False(PlayerPrefs.HasKey("xmCoins"));
		// The first Escape saves progress, which creates the xmCoins key. The second Escape, sent
		// at once, does not ask the device to quit again.
		string output = Player.Run("key Escape\nkey Escape");
		Assert.True(PlayerPrefs.HasKey("xmCoins"));
		Assert.Equal(1, Count(output, "exitDialog()"));

		// After 65 frames the quit request is allowed again, so one more Escape gives exactly one
		// new exitDialog call.
		output = Player.Run("frames 65\nkey Escape");
		Assert.Equal(1, Count(output, "exitDialog()"));
	}
}
