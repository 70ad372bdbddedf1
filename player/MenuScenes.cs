// Stand-in for the non-level scenes of the Unity build: "Start", "Menu", "MainMenu", "InterLevel", "CutsceneLoader" and "Loading", with the objects, inspector fields and dfGUI bindings the code reads.
using System;
using UnityEngine;

namespace PlayerHost
{
	public static partial class Scenes
	{
		static partial void RegisterMenuScenes()
		{
			Register(StartScene, StartSceneObjects);
			Register("Menu", MenuSceneObjects);
			Register("MainMenu", MainMenuSceneObjects);
			Register("InterLevel", InterLevelSceneObjects);
			Register("CutsceneLoader", CutsceneLoaderSceneObjects);
			Register("Loading", LoadingSceneObjects);
		}

		/// <summary>
		/// Every scene builder calls this first. A new hub object is created only while
		/// CritterEscape.Game is null.
		/// </summary>
		public static void EnsureHub()
		{
			if (CritterEscape.Game == null)
			{
				new GameObject("CritterEscape").AddComponent<CritterEscape>();
			}
		}

		static void StartSceneObjects()
		{
			EnsureHub();
			new GameObject("MovieScene").AddComponent<xmMovieScene>();
		}

		static void MainMenuSceneObjects()
		{
			EnsureHub();
			MenuKit.SpriteCameraObject();
			GameObject go = new GameObject("StartMenuController");
			go.AddComponent<AudioSource>();
			StartMenuController controller = go.AddComponent<StartMenuController>();
			// The password check gets a reference to the controller built just above.
			new GameObject("PasswordProtection").AddComponent<PasswordProtection>().controller = controller;
		}

		static void InterLevelSceneObjects()
		{
			EnsureHub();
			MenuKit.SpriteCameraObject();
			Blanks.Fill(new GameObject("InterLevelController").AddComponent<InterLevelController>());
		}

		static void CutsceneLoaderSceneObjects()
		{
			EnsureHub();
			new GameObject("CutsceneManager").AddComponent<CutsceneManager>();
		}

		static void LoadingSceneObjects()
		{
			EnsureHub();
			GameObject go = new GameObject("Loading");
			xmtransLoading loading = go.AddComponent<xmtransLoading>();
			loading.sprite = MenuKit.Control<dfSprite>("Slide", go.transform);
			// Both tweens live on the Loading object and act on the white sprite's alpha: 0 to 255
			// to show it, 255 to 0 to hide it.
			loading.tweenShow = MenuKit.Fade(go, loading.sprite, 0, 255);
			loading.tweenHide = MenuKit.Fade(go, loading.sprite, 255, 0);
		}

		/// <summary>
		/// Builds 11 pages named "Page_" plus each entry in pageNames, slot 0 included, unlike the
		/// in-level UI. Later lookups cast Menu.MenuPageType members to indices, so pageNames must
		/// stay in that enum's order. The sign-up page is reached by the raw index 10.
		/// </summary>
		static void MenuSceneObjects()
		{
			EnsureHub();
			new GameObject("LocalizationManager").AddComponent<xmLocalizationManager>();
			Transform ui = new GameObject("UI Root").transform;
			Menu menu = new GameObject("Ctrl").AddComponent<Menu>();
			dfPanel[] pages = new dfPanel[11];
			string[] pageNames = { "None", "Menu", "About", "Option", "SelectChapter", "Store", "SelectLevel", "Activation", "StartLoading", "9", "SignUp" };
			for (int i = 0; i < pages.Length; i++)
			{
				pages[i] = MenuKit.Control<dfPanel>("Page_" + pageNames[i], ui);
			}
			menu.menuPanels = pages;

			Transform main = pages[(int)Menu.MenuPageType.Menu].transform;
			menu.currentAllStarsLabel = MenuKit.Label("StarsLabel", main, "");
			// Buttons bind to a menu method or a lambda. Caption adds a child label whose
			// xmLocalText id names the localized text.
			MenuKit.Caption(MenuKit.Button("Btn_SelectChapter", main, () => menu.OpenPage((int)Menu.MenuPageType.SelectChapter)), "menu_play");
			MenuKit.Button("Btn_Play", main, menu.Btn_Play);
			MenuKit.Caption(MenuKit.Button("Btn_Store", main, menu.Btn_Store), "menu_store");
			MenuKit.Button("ToStore", main, () => menu.ToStore(Menu.MenuPageType.Menu));
			MenuKit.Button("Btn_Options", main, menu.Btn_Options);
			MenuKit.Button("Btn_Help", main, menu.Btn_Help);
			MenuKit.Button("Btn_ButtomPanel", main, menu.Btn_ButtomPanel);
			MenuKit.Button("Btn_StartLevel", main, menu.Btn_StartLevel);
			MenuKit.Caption(MenuKit.Button("ShowMessage", main, menu.ShowMessage), "menu_gift");
			// Caption returns the button it was given, so building, captioning and storing fit in
			// one expression.
			menu.Btn_Sign = MenuKit.Caption(MenuKit.Button("Btn_Sign", main, () => menu.OpenPage(10)), "menu_signup");
			MenuKit.Caption(MenuKit.Button("Btn_OptionsStart", main, menu.Btn_OptionsStart), "menu_options");

			// The option group starts fully transparent. Its tween group holds a fade-out (1 to 0)
			// followed by a fade-in (0 to 1).
			dfPanel group = MenuKit.Control<dfPanel>("OptionGroup", main);
			group.Opacity = 0f;
			menu.geroGroup = group.gameObject.AddComponent<dfTweenGroup>();
			menu.geroGroup.Tweens.Add(MenuKit.Tween(group, "Opacity", 1f, 0f));
			menu.geroGroup.Tweens.Add(MenuKit.Tween(group, "Opacity", 0f, 1f));
			dfButton music = MenuKit.Button("MusicBt", group.transform, menu.MusicBt);
			menu.musicOpenLabel = MenuKit.Label("MusicOn", music.transform, "On");
			menu.musicCloseLabel = MenuKit.Label("MusicOff", music.transform, "Off");
			menu.audioOpenLabel = MenuKit.Label("AudioOn", group.transform, "On");
			menu.audioCloseLabel = MenuKit.Label("AudioOff", group.transform, "Off");
			menu.joystickBt = MenuKit.Button("ClickJoystick", group.transform, menu.ClickJoystick);
			menu.pathfindBt = MenuKit.Button("ClickPathFinding", group.transform, menu.ClickPathFinding);

			Transform chapters = pages[(int)Menu.MenuPageType.SelectChapter].transform;
			// Five chapter buttons are built, but only chapters 2 to 4 are stored, at slots 0 to 2
			// (i - 2). Chapters 1 and 5 exist with no menu reference. A null click adds no
			// handler.
			menu.chapterItems = new xmChapterItem[3];
			for (int i = 1; i <= 5; i++)
			{
				dfButton button = MenuKit.Button("Chapter" + i, chapters, null);
				xmChapterItem item = button.gameObject.AddComponent<xmChapterItem>();
				item.chapterId = i;
				item.lockSprite = MenuKit.Control<dfSprite>("Lock", button.transform);
				if (i >= 2 && i <= 4)
				{
					menu.chapterItems[i - 2] = item;
				}
			}
			MenuKit.Caption(MenuKit.Button("Btn_BackToMenu", chapters, () => menu.OpenPage((int)Menu.MenuPageType.Menu)), "menu_back");

			LevelPage(menu, pages[(int)Menu.MenuPageType.SelectLevel]);
			StorePage(menu, pages[(int)Menu.MenuPageType.Store]);

			Transform gift = pages[(int)Menu.MenuPageType.activation].transform;
			menu.activeTextBox = MenuKit.Control<dfTextbox>("ActiveCode", gift);
			MenuKit.Button("GetGift", gift, menu.GetGift);
			MenuKit.Caption(MenuKit.Button("HideMessage", gift, menu.HideMessage), "menu_back");

			// The page indexed by startLoading hosts the message menu and its back button.
			Transform message = pages[(int)Menu.MenuPageType.startLoading].transform;
			xmMessageMenu messages = new GameObject("MessageMenu").AddComponent<xmMessageMenu>();
			messages.transform.parent = message;
			messages.titleLabel = MenuKit.Label("MessageTitle", messages.transform, "");
			messages.contentLabel = MenuKit.Label("MessageContent", messages.transform, "");
			MenuKit.Caption(MenuKit.Button("Btn_MessageBack", message, menu.HideMessage), "menu_back");

			Transform sign = pages[10].transform;
			menu.signPhoneBox = MenuKit.Control<dfTextbox>("SignPhone", sign);
			MenuKit.Button("ActivitySignUp", sign, menu.ActivitySignUp);
			MenuKit.Caption(MenuKit.Button("Btn_SignBack", sign, menu.HideMessage), "menu_back");

			// Runs after all explicit assignments, so only Menu fields still null get blanks.
			Blanks.Fill(menu);
			new GameObject("MenuPlayer").AddComponent<MenuPlayer>();
			QuitCtrl quit = new GameObject("QuitCtrl").AddComponent<QuitCtrl>();
			// The quit box field points at the QuitCtrl's own object.
			quit.box = quit.gameObject;
			Blanks.Fill(quit);
		}

		/// <summary>
		/// Level buttons 1 to 36 fill allLevelButtons, and slot 0 is left null. In each item's
		/// stars array, slot 0 is null so that stars[k] is the k-th star.
		/// </summary>
		static void LevelPage(Menu menu, dfPanel page)
		{
			xmLevelSelectPanel panel = page.gameObject.AddComponent<xmLevelSelectPanel>();
			panel.levelPanel = page;
			MenuKit.Tween(page, "Opacity", 0f, 1f);
			panel.mChapterName = MenuKit.Label("ChapterName", page.transform, "");
			panel.chapter5NextNeed = MenuKit.Label("Chapter5NextNeed", page.transform, "");
			panel.chapter5NextNeed.IsVisible = false;
			panel.coverFlow = new GameObject("Coverflow").AddComponent<dfCoverflow>();
			panel.coverFlow.transform.parent = page.transform;
			panel.allLevelButtons = new dfButton[37];
			for (int i = 1; i <= 36; i++)
			{
				dfButton button = MenuKit.Button("Btn_LevelItem" + i, panel.coverFlow.transform, null);
				xmLevelItem item = button.gameObject.AddComponent<xmLevelItem>();
				MenuKit.Label("Label", button.transform, i.ToString());
				xmStarsItem stars = new GameObject("Stars").AddComponent<xmStarsItem>();
				stars.transform.parent = button.transform;
				stars.star1 = MenuKit.Control<dfSprite>("Star1", stars.transform);
				stars.star2 = MenuKit.Control<dfSprite>("Star2", stars.transform);
				stars.star3 = MenuKit.Control<dfSprite>("Star3", stars.transform);
				item.stars = new dfSprite[] { null, stars.star1, stars.star2, stars.star3 };
				panel.allLevelButtons[i] = button;
			}
			menu.BtnLeft = MenuKit.Button("SelectLevelPageIndexLeft", page.transform, menu.SelectLevelPageIndexLeft);
			menu.BtnRight = MenuKit.Button("SelectLevelPageIndexRight", page.transform, menu.SelectLevelPageIndexRight);
			xmLevelPanelSideButtons side = page.gameObject.AddComponent<xmLevelPanelSideButtons>();
			// The side-button component holds the same two dfButton objects as the menu's left and
			// right fields.
			side.left = menu.BtnLeft;
			side.right = menu.BtnRight;
			MenuKit.Button("ToChapter0", page.transform, menu.ToChapter0);
			MenuKit.Caption(MenuKit.Button("Btn_BackToChapters", page.transform, () => menu.OpenPage((int)Menu.MenuPageType.SelectChapter)), "menu_back");
			Blanks.Fill(panel);
		}

		static void StorePage(Menu menu, dfPanel page)
		{
			menu.tabStrip = MenuKit.Control<dfTabstrip>("TabStrip", page.transform);
			// One tab button is made for each StorePageType value. Each lambda keeps its own type,
			// but reads menu.storeFromType when clicked, not when the page is built.
			foreach (Menu.StorePageType type in Enum.GetValues(typeof(Menu.StorePageType)))
			{
				MenuKit.Button("Tab_" + type, menu.tabStrip.transform, () => menu.ToStore(menu.storeFromType, type));
			}
			MenuKit.StoreItems(page.transform);
			// Five character entries are built with ids 1 to 5. Entries 2 to 5 get a buy button
			// for products "Character1" to "Character4"; entry 1 has none. Each lambda captures
			// its own body-local product.
			for (int i = 1; i <= 5; i++)
			{
				GameObject go = new GameObject("StoreCharacter" + i);
				go.transform.parent = page.transform;
				xmStoreCharacterItem item = go.AddComponent<xmStoreCharacterItem>();
				item.id = i;
				item.ItemName = MenuKit.Label("ItemName", go.transform, "");
				item.ItemInfor = MenuKit.Label("ItemInfor", go.transform, "");
				item.ItemStateLabel = MenuKit.Label("ItemState", go.transform, "");
				item.ButtonStateLabel = MenuKit.Label("ButtonState", go.transform, "");
				item.ItemBg = MenuKit.Control<dfSprite>("ItemBg", go.transform);
				item.LockBg = MenuKit.Control<dfSprite>("LockBg", go.transform);
				item.CharacterIcon = MenuKit.Control<dfSprite>("CharacterIcon", go.transform);
				if (i > 1)
				{
					string product = "Character" + (i - 1);
					MenuKit.Button("Buy" + product, go.transform, () => xmStoreSDK.instance.Buy(product));
				}
			}
			MenuKit.Caption(MenuKit.Button("StoreBack", page.transform, menu.StoreBack), "menu_back");
		}
	}

	static class MenuKit
	{
		/// <summary>
		/// Assigning transform.parent keeps the world position, so a new control stays at the world
		/// origin rather than at its parent. Prefabs.Part instead sets localPosition afterwards.
		/// </summary>
		internal static T Control<T>(string name, Transform parent) where T : dfControl
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			return go.AddComponent<T>();
		}

		internal static dfLabel Label(string name, Transform parent, string text)
		{
			dfLabel label = Control<dfLabel>(name, parent);
			label.Text = text;
			return label;
		}

		/// <summary>
		/// The click handler ignores the control and the event arguments and simply calls the
		/// action. A null action leaves the button with no handler from this code.
		/// </summary>
		internal static dfButton Button(string name, Transform parent, Action click)
		{
			dfButton button = Control<dfButton>(name, parent);
			if (click != null)
			{
				button.Click += (control, args) => click();
			}
			return button;
		}

		internal static dfButton Caption(dfButton button, string id)
		{
			dfLabel label = Control<dfLabel>("Caption", button.transform);
			label.gameObject.AddComponent<xmLocalText>().id = id;
			return button;
		}

		/// <summary>
		/// Builds four store items with ids 1 to 4 under the given page. The menu store page and
		/// the in-level store panel both use it.
		/// </summary>
		internal static void StoreItems(Transform page)
		{
			for (int i = 1; i <= 4; i++)
			{
				GameObject go = new GameObject("StoreItem" + i);
				go.transform.parent = page;
				xmStoreItem item = go.AddComponent<xmStoreItem>();
				item.id = i;
				item.ItemName = Label("ItemName", go.transform, "");
				item.ItemSellNum = Label("ItemSellNum", go.transform, "");
				item.ItemStateLabel = Label("ItemState", go.transform, "");
				item.ButtonStateLabel = Label("ButtonState", go.transform, "");
			}
		}

		/// <summary>
		/// The tween is added to the target's own object and names the animated member by string,
		/// for example "Opacity" going from 0 to 1.
		/// </summary>
		internal static dfTweenFloat Tween(dfControl target, string member, float from, float to)
		{
			dfTweenFloat tween = target.gameObject.AddComponent<dfTweenFloat>();
			tween.Target = target;
			tween.MemberName = member;
			tween.StartValue = from;
			tween.EndValue = to;
			return tween;
		}

		/// <summary>
		/// Only the alpha changes; red, green and blue stay at 255. A tween from 0 to 255 therefore
		/// brings a white control from invisible to fully opaque.
		/// </summary>
		internal static dfTweenColor32 Fade(GameObject owner, dfControl target, byte from, byte to)
		{
			dfTweenColor32 tween = owner.AddComponent<dfTweenColor32>();
			tween.Target = target;
			tween.MemberName = "Color";
			tween.StartValue = new Color32(255, 255, 255, from);
			tween.EndValue = new Color32(255, 255, 255, to);
			return tween;
		}

		internal static GameObject SpriteCameraObject()
		{
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<SpriteCamera>();
			return cam;
		}
	}
}
