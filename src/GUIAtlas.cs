/*
 * Maps named atlas regions to pixel rectangles and turns a rectangle back into its field name for
 * output. Single images use 64 by 64 cells in one shared grid, sixteen per row from x 0 to 960,
 * mostly taken in declaration order across all prefixes. Nine-slice sets use 32 pixel squares in
 * rows from y 1280, and font sets use 32 pixel squares in rows from y 1600. NameOf scans the
 * public static fields once and caches the reverse map. AspectMod and AspectY are recomputed from
 * the screen size on every read.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The static field initializers run in declaration order on first use of the type. NineSlice
/// therefore reads GUIPanel.SliceNames at that moment, and FontCharacters, being const, is already
/// available.
/// </summary>
public static class GUIAtlas
{
	/// <summary>
	/// The position of each character sets its column in every font row: the character at index i
	/// sits at x = i * 32. The 24 characters span x 0 to 736; 'B', at index 13, sits at x 416. A
	/// character not in this string has no rectangle in any font map.
	/// </summary>
	public const string FontCharacters = "0123456789/- BCNSTUenopt";

	/// <summary>
	/// Width and height ratios against 960 by 640. A 1920 by 1280 screen gives (2, 2); a 1024 by
	/// 768 screen gives about (1.067, 1.2). The two ratios are independent, so layouts scaled by
	/// them stretch when the aspect ratio differs.
	/// </summary>
	public static Vector2 AspectMod
	{
		get
		{
			return new Vector2(Screen.width / 960f, Screen.height / 640f);
		}
	}

	/// <summary>
	/// The same value as AspectMod.y, for callers that need only the vertical ratio.
	/// </summary>
	public static float AspectY
	{
		get
		{
			return Screen.height / 640f;
		}
	}

	/// <summary>
	/// Builds one nine-slice set. Slice i of GUIPanel.SliceNames gets a 32 pixel square at x = i *
	/// 32 in row y = 1280 + index * 32. For index 3, the first slice is at (0, 1376) and the third
	/// at (64, 1376). A slice name that appears twice keeps only its later square.
	/// </summary>
	static Dictionary<string, Rect> NineSlice(int index)
	{
		Dictionary<string, Rect> slices = new Dictionary<string, Rect>();
		for (int i = 0; i < GUIPanel.SliceNames.Length; i++)
		{
			slices[GUIPanel.SliceNames[i]] = new Rect(i * 32, 1280 + index * 32, 32, 32);
		}
		return slices;
	}

	/// <summary>
	/// Builds one font map. Each character of FontCharacters gets a 32 pixel square at x = i * 32
	/// in row y = 1600 + index * 32. For Font(2), '0' lands at (0, 1664) and '9' at (288, 1664).
	/// </summary>
	static Dictionary<char, Rect> Font(int index)
	{
		Dictionary<char, Rect> glyphs = new Dictionary<char, Rect>();
		for (int i = 0; i < FontCharacters.Length; i++)
		{
			glyphs[FontCharacters[i]] = new Rect(i * 32, 1600 + index * 32, 32, 32);
		}
		return glyphs;
	}

	/// <summary>
	/// Stays null until the first NameOf call fills it; later calls reuse it without scanning the
	/// fields again.
	/// </summary>
	static Dictionary<Rect, string> names;

	/// <summary>
	/// Returns the name of the field whose rectangle equals the argument, adding a bracketed key
	/// for nine-slice and font entries. Returns null when no field matches, as for a rectangle
	/// built by hand or scaled to the screen. Rect equality compares the position and size values,
	/// so a copy of an atlas rectangle matches just as the field does.
	/// </summary>
	public static string NameOf(Rect rect)
	{
		if (names == null)
		{
			names = new Dictionary<Rect, string>();
			// Only public static fields are scanned, so the private names field is left out. The
			// public const FontCharacters is included but skipped below because it is a string.
			// Properties such as AspectMod are not fields.
			foreach (FieldInfo field in typeof(GUIAtlas).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				object value = field.GetValue(null);
				if (value is Rect)
				{
					// If two fields held an equal rectangle, the name written later would win, and
					// NameOf could report only one of them.
					names[(Rect)value] = field.Name;
				}
				else if (value is Dictionary<string, Rect>)
				{
					foreach (KeyValuePair<string, Rect> slice in (Dictionary<string, Rect>)value)
					{
						// Reported as the field name followed by the slice name in brackets.
						names[slice.Value] = field.Name + "[" + slice.Key + "]";
					}
				}
				else if (value is Dictionary<char, Rect>)
				{
					foreach (KeyValuePair<char, Rect> glyph in (Dictionary<char, Rect>)value)
					{
						// The character goes in the brackets: '5' in HUDAtlas_NUMBERS_Yellow
						// reports as HUDAtlas_NUMBERS_Yellow[5], and the space glyph gives a pair
						// of brackets around a space.
						names[glyph.Value] = field.Name + "[" + glyph.Key + "]";
					}
				}
			}
		}

		string name;
		// A miss returns null instead of throwing.
		return names.TryGetValue(rect, out name) ? name : null;
	}

	/// <summary>
	/// Nine-slice index 0, in row y 1280. Indices 0 to 8 are handed out in declaration order below,
	/// the last in row 1536.
	/// </summary>
	public static readonly Dictionary<string, Rect> ChapterAtlas_9SLICE_ChapterLockedDimmer = NineSlice(0);
	/// <summary>
	/// The first 64 pixel cell of the shared grid. Each single-image field after it moves 64 to the
	/// right, and after x 960 the next one returns to x 0 one row lower.
	/// </summary>
	public static readonly Rect ChapterAtlas_GRAPHIC_ArrowLeft = new Rect(0, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_ArrowRight = new Rect(64, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_Blocks = new Rect(128, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_BlocksDimmed = new Rect(192, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_BonusLevelIcons = new Rect(256, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_BrokenGrassHill1 = new Rect(320, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_BrokenGrassHill2 = new Rect(384, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_BrokenGrassHill3 = new Rect(448, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_C1Illustration = new Rect(512, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_C3Illustration = new Rect(576, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_ChapterButtonBonusLevels = new Rect(640, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_ChapterButtonGrassyHill = new Rect(704, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_ChapterButtonGrassyHillDimmed = new Rect(768, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_ChapterCompletionPanel = new Rect(832, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_ChapterIconBG = new Rect(896, 0, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_Crayon = new Rect(960, 0, 64, 64);
	/// <summary>
	/// Crayon took x 960 in row 0, so this cell starts the second row at y 64.
	/// </summary>
	public static readonly Rect ChapterAtlas_GRAPHIC_CrayonDimmed = new Rect(0, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_CritterTraining = new Rect(64, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_LevelLockedSquareButton = new Rect(128, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_LevelSquareButton = new Rect(192, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_LockedChapterChainLeft = new Rect(256, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_LockedChapterChainRight = new Rect(320, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_MediumBlueStar = new Rect(384, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_MediumRedCrystal = new Rect(448, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_SmallStarBlue = new Rect(512, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_SmallStarDark = new Rect(576, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_TCBChapterLogo = new Rect(640, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_TeddyBear = new Rect(704, 64, 64, 64);
	public static readonly Rect ChapterAtlas_GRAPHIC_TeddyBearDimmed = new Rect(768, 64, 64, 64);
	/// <summary>
	/// The Customization fields continue the same sequence instead of starting a new grid.
	/// ChapterAtlas ended at (768, 64), so this cell is (832, 64).
	/// </summary>
	public static readonly Rect CustomizationAtlas_GRAPHIC_BackButton = new Rect(832, 64, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_Black = new Rect(896, 64, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_BrutusIllus = new Rect(960, 64, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_BrutusIllusCut = new Rect(0, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_BuyAllIllusCut = new Rect(64, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_CowboyIllus = new Rect(128, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_CowboyIllusCut = new Rect(192, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_CurrencyContainer = new Rect(256, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_CurrencyContainerSmall = new Rect(320, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_CustomizeBG = new Rect(384, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_DimmerSlice = new Rect(448, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_FiremanIllus = new Rect(512, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_FiremanIllusCut = new Rect(576, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_FruitBasketIllus = new Rect(640, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_FruitBasketIllusCut = new Rect(704, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_HazmatIllus = new Rect(768, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_HazmatIllusCut = new Rect(832, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_HelmetIllus = new Rect(896, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_HelmetIllusCut = new Rect(960, 128, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_HermesIllus = new Rect(0, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_HermesIllusCut = new Rect(64, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_ItemEquipped = new Rect(128, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_ItemLocked = new Rect(192, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_ItemPurchased = new Rect(256, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_JesterIllus = new Rect(320, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_JesterIllusCut = new Rect(384, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_KilowattIllus = new Rect(448, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_KilowattIllusCut = new Rect(512, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_McCritterIllus = new Rect(576, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_McCritterIllusCut = new Rect(640, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_MusicIcon = new Rect(704, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_NinjaIllus = new Rect(768, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_NinjaIllusCut = new Rect(832, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_NinjetteIllus = new Rect(896, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_NinjetteIllusCut = new Rect(960, 192, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_SantaIllus = new Rect(0, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_SantaIllusCut = new Rect(64, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_ScientistIllus = new Rect(128, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_ScientistIllusCut = new Rect(192, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_ShieldIcon = new Rect(256, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_StoreButton = new Rect(320, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_TopHatIllus = new Rect(384, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_TopHatIllusCut = new Rect(448, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_VikingHelmetIllus = new Rect(512, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_GRAPHIC_VikingHelmetIllusCut = new Rect(576, 256, 64, 64);
	/// <summary>
	/// Font index 0, so its glyphs lie in row y 1600. Map fields take no 64 pixel cell: the next
	/// text field is (640, 256), right after the illustration at (576, 256).
	/// </summary>
	public static readonly Dictionary<char, Rect> CustomizationAtlas_NUMBERS_CurrencyFont = Font(0);
	public static readonly Rect CustomizationAtlas_TEXT_BeStealthy = new Rect(640, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Brutus = new Rect(704, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_BrutusDesc = new Rect(768, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_BuyAll = new Rect(832, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_BuyAllOutfits = new Rect(896, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_ClassClown = new Rect(960, 256, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_CountryWestern = new Rect(0, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Cowboy = new Rect(64, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_FeelThunder = new Rect(128, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Fireman = new Rect(192, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_FruitBasket = new Rect(256, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_GrooveBeat = new Rect(320, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_HaveTropicalTime = new Rect(384, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Hazmat = new Rect(448, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_HeadingCustomize = new Rect(512, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Helmet = new Rect(576, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_HelmetDesc = new Rect(640, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Hermes = new Rect(704, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Jester = new Rect(768, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Kilowatt = new Rect(832, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_MakeFriendsScientists = new Rect(896, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_McCritter = new Rect(960, 320, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_MoveFaster = new Rect(0, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Ninja = new Rect(64, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Ninjette = new Rect(128, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_NinjetteDesc = new Rect(192, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_ProtectAgainstFire = new Rect(256, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_ProtectAgainstLasers = new Rect(320, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_ProtectAgainstOoze = new Rect(384, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Santa = new Rect(448, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_SantaDesc = new Rect(512, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Scientist = new Rect(576, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_ShowcaseClassicStyle = new Rect(640, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_SmallCustomize = new Rect(704, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_TopHat = new Rect(768, 384, 64, 64);
	public static readonly Rect CustomizationAtlas_TEXT_Viking = new Rect(832, 384, 64, 64);
	/// <summary>
	/// Nine-slice indices 1, 2 and 3 put these sets in rows y 1312, 1344 and 1376.
	/// </summary>
	public static readonly Dictionary<string, Rect> HUDAtlas_9SLICE_Dark = NineSlice(1);
	public static readonly Dictionary<string, Rect> HUDAtlas_9SLICE_DarkWhiteStroked = NineSlice(2);
	public static readonly Dictionary<string, Rect> HUDAtlas_9SLICE_Standard = NineSlice(3);
	/// <summary>
	/// This cell is out of sequence. It is (256, 1216), the cell after the last declared one,
	/// TitleAtlas_TEXT_WhiteStrokedLoading at (192, 1216). The next field resumes at (896, 384),
	/// right after CustomizationAtlas_TEXT_Viking at (832, 384).
	/// </summary>
	public static readonly Rect HUDAtlas_GRAPHIC_AlarmOverlay = new Rect(256, 1216, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_AngledDownwardBar = new Rect(896, 384, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_AngledUpwardBar = new Rect(960, 384, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_BlackSpace = new Rect(0, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_CancelPurchaseButton = new Rect(64, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_ConfirmPurchaseButton = new Rect(128, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_Crystal = new Rect(192, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_CrystalBG = new Rect(256, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_CrystalBGDimmed = new Rect(320, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_Fader = new Rect(384, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_FrameBottom = new Rect(448, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_FrameCenter = new Rect(512, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_FrameTop = new Rect(576, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_Ghost = new Rect(640, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_GogglesIllus = new Rect(704, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_GogglesIllusCut = new Rect(768, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_GreyOpaqueStroked9Slice = new Rect(832, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_HelpButton = new Rect(896, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_LargeDPadCircle = new Rect(960, 448, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_LightningBolt = new Rect(0, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_LightningBoltDimmed = new Rect(64, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_LoadingText = new Rect(128, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_MenuButton = new Rect(192, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_MuteButton = new Rect(256, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_OutofMoneyCritter = new Rect(320, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_PauseButton = new Rect(384, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_PirateIllus = new Rect(448, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_PirateIllusCut = new Rect(512, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_PowerupBGPanel = new Rect(576, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_Rampage = new Rect(640, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_RampageDimmed = new Rect(704, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_SelectedPowerupBG = new Rect(768, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_SemiTransparent9Slice = new Rect(832, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_SingleDash = new Rect(896, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_SmallDPadCircle = new Rect(960, 512, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_StartOverButton = new Rect(0, 576, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_TutorialHand = new Rect(64, 576, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_UnmuteIcon = new Rect(128, 576, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_UnpauseButton = new Rect(192, 576, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_WelkHat = new Rect(256, 576, 64, 64);
	public static readonly Rect HUDAtlas_GRAPHIC_WelkHatDimmed = new Rect(320, 576, 64, 64);
	/// <summary>
	/// Font indices 1 and 2 put these glyph rows at y 1632 and 1664.
	/// </summary>
	public static readonly Dictionary<char, Rect> HUDAtlas_NUMBERS_WhiteSmall = Font(1);
	public static readonly Dictionary<char, Rect> HUDAtlas_NUMBERS_Yellow = Font(2);
	public static readonly Rect HUDAtlas_TEXT_AlertAllCaptorsAndEscape = new Rect(384, 576, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Bonus = new Rect(448, 576, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Butterflies = new Rect(512, 576, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_BuyMoreNowButton = new Rect(576, 576, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Challenge = new Rect(640, 576, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Clever = new Rect(704, 576, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Clobber = new Rect(768, 576, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_CollectAllItemsAndEscape = new Rect(832, 576, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Collect_All_The_Crystals = new Rect(896, 576, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Collect_The_Butterflies = new Rect(960, 576, 64, 64);
	/// <summary>
	/// Rows do not follow prefix boundaries. This field wraps to x 0 at row y 640 in the middle of
	/// the HUD text fields, because the cell before it was (960, 576).
	/// </summary>
	public static readonly Rect HUDAtlas_TEXT_EscapeBeforeTheTimerExpires = new Rect(0, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_EscapeWithoutBeingDetected = new Rect(64, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_EscapeWithoutUsingAnyItems = new Rect(128, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Goggles = new Rect(192, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_GogglesDesc = new Rect(256, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Greedy = new Rect(320, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Heroic = new Rect(384, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_KnockOutAllCaptorsAndEscape = new Rect(448, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_NeedMoreCrystals = new Rect(512, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Pirate = new Rect(576, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_PirateDesc = new Rect(640, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_RescueAllCrittersAndEscape = new Rect(704, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Risky = new Rect(768, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Showoff = new Rect(832, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Sneaky = new Rect(896, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Speedy = new Rect(960, 640, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_Training = new Rect(0, 704, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_UseThisCrystal = new Rect(64, 704, 64, 64);
	public static readonly Rect HUDAtlas_TEXT_YouAreOutOfCrystals = new Rect(128, 704, 64, 64);
	/// <summary>
	/// Nine-slice index 4, in row y 1408, with squares stepping 32 pixels from x 0.
	/// </summary>
	public static readonly Dictionary<string, Rect> HelpAtlas_9SLICE_Standard = NineSlice(4);
	/// <summary>
	/// The Help images continue the shared grid at (192, 704), right after
	/// HUDAtlas_TEXT_YouAreOutOfCrystals at (128, 704).
	/// </summary>
	public static readonly Rect HelpAtlas_GRAPHIC_BlackSpace = new Rect(192, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_CollectCrystalsIllustration = new Rect(256, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_ControlSelector = new Rect(320, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_DPadControlPicture = new Rect(384, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_DPadHandMotion = new Rect(448, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_DrawALineHandMotion = new Rect(512, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_FindTheExitIllustration = new Rect(576, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_FrameBottom = new Rect(640, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_FrameCenter = new Rect(704, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_FrameTop = new Rect(768, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_GuardChaseIllustration = new Rect(832, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_HavingTroubleIllustration = new Rect(896, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_LineControlPicture = new Rect(960, 704, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_SwipeHandMotion = new Rect(0, 768, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_TapToStopHandMotion = new Rect(64, 768, 64, 64);
	public static readonly Rect HelpAtlas_GRAPHIC_ZoomInHandMotion = new Rect(128, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_CompleteChallengesFindCrystalsEarnStars = new Rect(192, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_Controls = new Rect(256, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_DontGetCaught = new Rect(320, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_FindTheExitToEscape = new Rect(384, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_HowToPlay = new Rect(448, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_PinchToZoom = new Rect(512, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_RollYourThumbToNavigate = new Rect(576, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_SpecialPickupsLastEntireLevel = new Rect(640, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_SwipeToMoveContinuously = new Rect(704, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_TapToStopMoving = new Rect(768, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_TouchAndDragToDrawLine = new Rect(832, 768, 64, 64);
	public static readonly Rect HelpAtlas_TEXT_TouchAndHoldToPauseAndRedraw = new Rect(896, 768, 64, 64);
	/// <summary>
	/// The three Lite fields take the last cell of row y 768 and the first two cells of row 832.
	/// </summary>
	public static readonly Rect LiteAtlas_GRAPHIC_CritterFirePit = new Rect(960, 768, 64, 64);
	public static readonly Rect LiteAtlas_GRAPHIC_CritterLaserGrid = new Rect(0, 832, 64, 64);
	public static readonly Rect LiteAtlas_TEXT_TCBChapterTitle = new Rect(64, 832, 64, 64);
	/// <summary>
	/// Nine-slice indices 5 and 6 put these sets in rows y 1440 and 1472.
	/// </summary>
	public static readonly Dictionary<string, Rect> LoadingGraphicsAtlas_9SLICE_Dark = NineSlice(5);
	public static readonly Dictionary<string, Rect> LoadingGraphicsAtlas_9SLICE_Standard = NineSlice(6);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_BlackSpace = new Rect(128, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_BlueStar = new Rect(192, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_BonusTallyIllustration = new Rect(256, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_CheckMark = new Rect(320, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_CheckMarkBox = new Rect(384, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_ContinueButton = new Rect(448, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_FacebookShare = new Rect(512, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_GreyStar = new Rect(576, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_MenuButton = new Rect(640, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_StartOverButton = new Rect(704, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_TallyCrystal = new Rect(768, 832, 64, 64);
	public static readonly Rect LoadingGraphicsAtlas_GRAPHIC_TallyStar = new Rect(832, 832, 64, 64);
	public static readonly Rect LoadingTextAtlas_GRAPHIC_FrameBottom = new Rect(896, 832, 64, 64);
	public static readonly Rect LoadingTextAtlas_GRAPHIC_FrameCenter = new Rect(960, 832, 64, 64);
	public static readonly Rect LoadingTextAtlas_GRAPHIC_FrameTop = new Rect(0, 896, 64, 64);
	/// <summary>
	/// Font indices 3 and 4 put these glyph rows at y 1696 and 1728.
	/// </summary>
	public static readonly Dictionary<char, Rect> LoadingTextAtlas_NUMBERS_WhiteStroked = Font(3);
	public static readonly Dictionary<char, Rect> LoadingTextAtlas_NUMBERS_YellowLevelNumber = Font(4);
	public static readonly Rect LoadingTextAtlas_TEXT_BlueDetentionCenter = new Rect(64, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_BlueGuardQuarters = new Rect(128, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_BlueLaunchZone = new Rect(192, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_BlueLogistics = new Rect(256, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_BlueMuckScience = new Rect(320, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_BlueOozeProcessing = new Rect(384, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_BluePrologue = new Rect(448, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_BlueTechnicalSecurity = new Rect(512, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_BlueTheWard = new Rect(576, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_BlueWelkHQ = new Rect(640, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_GreyNowEntering = new Rect(704, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_GreyTapAgainToSkip = new Rect(768, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_OrangeHeadingBonusLevel = new Rect(832, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_OrangeHeadingExcellent = new Rect(896, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_OrangeHeadingGood = new Rect(960, 896, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_OrangeHeadingGreat = new Rect(0, 960, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_OrangeHeadingNewChapter = new Rect(64, 960, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_OrangeHeadingUnlocked = new Rect(128, 960, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_TallyCategoryChallenge = new Rect(192, 960, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_TallyCategoryCrystal = new Rect(256, 960, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_TallyCategoryEscape = new Rect(320, 960, 64, 64);
	public static readonly Rect LoadingTextAtlas_TEXT_WhiteStrokedLoading = new Rect(384, 960, 64, 64);
	/// <summary>
	/// Prologue2 begins at (448, 960), right after LoadingTextAtlas_TEXT_WhiteStrokedLoading at
	/// (384, 960), and its last field wraps to row y 1024.
	/// </summary>
	public static readonly Rect Prologue2Atlas_GRAPHIC_FlashIllustration = new Rect(448, 960, 64, 64);
	public static readonly Rect Prologue2Atlas_GRAPHIC_RampageIllustration = new Rect(512, 960, 64, 64);
	public static readonly Rect Prologue2Atlas_GRAPHIC_ThumbsUpRunningIllustration = new Rect(576, 960, 64, 64);
	public static readonly Rect Prologue2Atlas_TEXT_Combat = new Rect(640, 960, 64, 64);
	public static readonly Rect Prologue2Atlas_TEXT_Navigation = new Rect(704, 960, 64, 64);
	public static readonly Rect Prologue2Atlas_TEXT_SpeedBoost = new Rect(768, 960, 64, 64);
	public static readonly Rect Prologue2Atlas_TEXT_TapToContinue = new Rect(832, 960, 64, 64);
	public static readonly Rect Prologue2Atlas_TEXT_Test1 = new Rect(896, 960, 64, 64);
	public static readonly Rect Prologue2Atlas_TEXT_Test2 = new Rect(960, 960, 64, 64);
	public static readonly Rect Prologue2Atlas_TEXT_Test3 = new Rect(0, 1024, 64, 64);
	/// <summary>
	/// The Prologue fields continue row y 1024 from x 64, after Prologue2Atlas_TEXT_Test3 at x 0.
	/// </summary>
	public static readonly Rect PrologueAtlas_TEXT_DrawSlowlyForPreciseControl = new Rect(64, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_DrawYourChosenPath = new Rect(128, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_FlashPickupRunFast = new Rect(192, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_LiftFingerBeginMoving = new Rect(256, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_RampagePowerupToAttack = new Rect(320, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_RollTouchForPrecision = new Rect(384, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_RollTouchToControlSpeed = new Rect(448, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_SteerToAvoidObstacles = new Rect(512, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_SwipeAgainChangeDirection = new Rect(576, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_SwipeScreenToMove = new Rect(640, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_TapToStop = new Rect(704, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_TouchDragToDrawLine = new Rect(768, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_TouchHoldPauseRedraw = new Rect(832, 1024, 64, 64);
	public static readonly Rect PrologueAtlas_TEXT_TouchScreenHoldToSteer = new Rect(896, 1024, 64, 64);
	/// <summary>
	/// These fields spell their kind as Graphic and Text, unlike the other prefixes, and NameOf
	/// reports the names exactly as declared.
	/// </summary>
	public static readonly Rect SocialAtlas_Graphic_FacebookLikeButton = new Rect(960, 1024, 64, 64);
	public static readonly Rect SocialAtlas_Text_BeSocial = new Rect(0, 1088, 64, 64);
	public static readonly Rect SocialAtlas_Text_Crystalsxfifty = new Rect(64, 1088, 64, 64);
	public static readonly Rect SocialAtlas_Text_GetFreeCrystals = new Rect(128, 1088, 64, 64);
	public static readonly Rect SocialAtlas_Text_LikeUs = new Rect(192, 1088, 64, 64);
	/// <summary>
	/// Nine-slice indices 7 and 8 fill rows y 1504 and 1536. The last slice row ends at y 1568,
	/// below which the font rows begin at 1600.
	/// </summary>
	public static readonly Dictionary<string, Rect> TitleAtlas_9SLICE_Dimmer = NineSlice(7);
	public static readonly Dictionary<string, Rect> TitleAtlas_9SLICE_Standard = NineSlice(8);
	public static readonly Rect TitleAtlas_GRAPHIC_AdExclamation = new Rect(256, 1088, 64, 64);
	/// <summary>
	/// AboutPage sizes and places its back button from this cell's 64 by 64 size.
	/// </summary>
	public static readonly Rect TitleAtlas_GRAPHIC_BackButton = new Rect(320, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_BlackSpace = new Rect(384, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_CrystalButton = new Rect(448, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_GearButton = new Rect(512, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_InfoButton = new Rect(576, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_MediaButton = new Rect(640, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_NoMoreAds = new Rect(704, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_PageDotBlack = new Rect(768, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_PageDotLight = new Rect(832, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_RightCornerSplat = new Rect(896, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_SettingsBar = new Rect(960, 1088, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_SettingsButton = new Rect(0, 1152, 64, 64);
	public static readonly Rect TitleAtlas_GRAPHIC_WhiteSpace = new Rect(64, 1152, 64, 64);
	/// <summary>
	/// Font indices 5 and 6 are the last font rows, at y 1760 and 1792. With 24 glyphs, each row
	/// spans x 0 to 768.
	/// </summary>
	public static readonly Dictionary<char, Rect> TitleAtlas_NUMBERS_Grey = Font(5);
	public static readonly Dictionary<char, Rect> TitleAtlas_NUMBERS_WhiteStroke = Font(6);
	public static readonly Rect TitleAtlas_TEXT_BonusLevelsChapterTitle = new Rect(128, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_ChooseControlScheme = new Rect(192, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_CommandCenterChapterTitle = new Rect(256, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_CritterTrainingChapterTitle = new Rect(320, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_GrassyHillChapterTitle = new Rect(384, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_MoreTitle = new Rect(448, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_MuckLabsChapterTitle = new Rect(512, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_MuckTitle = new Rect(576, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_Music = new Rect(640, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_Off = new Rect(704, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_On = new Rect(768, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_PlayButton = new Rect(832, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_SettingsTitle = new Rect(896, 1152, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_Sound = new Rect(960, 1152, 64, 64);
	/// <summary>
	/// Row y 1216 begins here. It is the last 64 pixel row and ends at y 1280, where the nine-slice
	/// rows start, so the two regions touch without overlapping.
	/// </summary>
	public static readonly Rect TitleAtlas_TEXT_TestingFacilityChapterTitle = new Rect(0, 1216, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_TowerTitle = new Rect(64, 1216, 64, 64);
	public static readonly Rect TitleAtlas_TEXT_WelkTitle = new Rect(128, 1216, 64, 64);
	/// <summary>
	/// The last cell in declaration order. HUDAtlas_GRAPHIC_AlarmOverlay, declared much earlier,
	/// holds the next cell at (256, 1216).
	/// </summary>
	public static readonly Rect TitleAtlas_TEXT_WhiteStrokedLoading = new Rect(192, 1216, 64, 64);
}
