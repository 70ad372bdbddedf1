/*
 * Builds, lays out and drives a horizontally scrolling chapter-selection screen. Setup loads the
 * materials and creates every sprite on one new SpriteCollection layer, keyed by chapter index in
 * static dictionaries. It also decides which chapters are locked, fills in their progress text,
 * then calls Redraw. Redraw places each sprite from the shared scroll offset TouchX, so any change
 * to TouchX only shows after a Redraw. Each frame after rendering, CoroutineUpdate either keeps
 * loading the chosen level or runs DoUpdate, which reads the pointer through DoClick, eases TouchX
 * to a page boundary and redraws. Tapping a chapter, the like button or back starts a coroutine
 * that animates, waits 0.4 s, then changes menu or loads a level.
 */
using UnityEngine;
using System.Collections;
using PreviewLabs;
using System.Collections.Generic;

/// <summary>
/// All state is static except the mouse tracking, cIndex, zIndex and isTapped. Setup, Redraw and
/// the dialogue methods can therefore run without an instance, while input handling and the
/// coroutines need this component to be live.
/// </summary>
public class ChapterSelect : MonoBehaviour
{
	/// <summary>
	/// The shared sprites below are created by Setup and read by Redraw, so Redraw cannot run
	/// before Setup has filled them.
	/// </summary>
	public static Sprite ButtonBack;
	public static Sprite ImgActivePage;
	public static Sprite Loading;
	public static Sprite LoadingBG;
	
	public static Sprite TitleWelk;
	public static Sprite TitleTower;
	
	public static Sprite ChallengeCountImg;
	/// <summary>
	/// Shows the star total summed in Setup over a fixed denominator of 396.
	/// </summary>
	public static TextLabel ChallengeCountText;
	
	/// <summary>
	/// These sprites belong to the page left of chapter 0 (page -1). Redraw shows either all three
	/// text sprites or GetFreeCrystals alone, depending on HasObtainedFreeCrystalsFromFacebook.
	/// </summary>
	public static Sprite FacebookLikeButton;
	
	public static Sprite FreeCrystalsAmount;
	public static Sprite GetFreeCrystals;
	public static Sprite LikeUs;
	
	/// <summary>
	/// Pointer positions in screen pixels, with y measured down from the top: mouseDown at the
	/// press, mouseUp at the release, and mouseHold at the previous DoClick call.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected Vector2 mouseHold;
	
	/// <summary>
	/// Button state of the previous and current frame. Comparing them gives the press edge (false
	/// then true) and the release edge (true then false).
	/// </summary>
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;
	
	/// <summary>
	/// activePage is the page nearest the screen center, from round(-TouchX / page width); -1 means
	/// the social page.
	/// </summary>
	public static float activeZone;
	public static float activeChapter;
	public static float activePage;
	
	/// <summary>
	/// Set to -1 at the start of Setup and incremented once per chapter, so it ends as the chapter
	/// count minus one, e.g. 6 for seven chapters. It bounds scrolling and centers the page dots.
	/// </summary>
	public static float lastChapter;
	
	/// <summary>
	/// Horizontal scroll offset in pixels, added to every page's x. 0 centers page 0, and each
	/// later page needs one more page width subtracted, e.g. -1140 centers page 2 when the page
	/// width is 570.
	/// </summary>
	public static float TouchX;
	/// <summary>
	/// Sign of the last drag step. It is 1 when the pointer moved left (TouchX decreased) and -1
	/// when it moved right; DoUpdate uses it to pick which boundary to snap to.
	/// </summary>
	public static float TouchXAccel;
	/// <summary>
	/// Holds the snap step (jolt) of the previous frame. DoUpdate redraws only while dragging or
	/// when this value changes, so a settled screen is not redrawn every frame.
	/// </summary>
	public static float lastDistance;
	public static bool Holding;
	/// <summary>
	/// Seconds the button has been held without a break, cleared on any frame where it is not held
	/// on both frames. A drag starts above 0.05 s, and a tap only counts under 1 s.
	/// </summary>
	public static float HoldCounter;
	/// <summary>
	/// Page spacing as a fraction of screen width: page centers are Screen.width * 0.57 apart, e.g.
	/// 570 px on a 1000 px screen.
	/// </summary>
	public static float dMod = 0.57f;
	
	/// <summary>
	/// When set, CoroutineUpdate calls CritterEscape.LoadLevel(LevelToLoad) every frame instead of
	/// handling input, and DoClick ignores taps and drags.
	/// </summary>
	public static bool isLoadingLevel;
	
	public static int LevelToLoad;
	/// <summary>
	/// Time.time when Setup ran; Close reports the seconds elapsed since then.
	/// </summary>
	public static float TimeStarted;

	/// <summary>
	/// ShowPurchaseDialogue sets these. While CannotSkipDialogue is true, both alert callbacks
	/// leave the panel flag and the dimmer in place.
	/// </summary>
	public static bool ShowingErrorPanel;
	public static bool IsMakingPurchase;
	public static bool CannotSkipDialogue;
	
	/// <summary>
	/// Chapter and zone of the last accepted tap, read by the coroutine that the tap starts.
	/// </summary>
	protected int cIndex;
	protected int zIndex;
	
	/// <summary>
	/// Set when a chapter or purchase coroutine starts. While it is true, DoClick ignores taps and
	/// drags, so a second chapter cannot be chosen during the transition.
	/// </summary>
	protected bool isTapped;
	
	public static ChapterSelect ChapterSelectInstance;
	
	// Data Dictionaries
	public static Dictionary<int, Sprite> ZoneBGSprites;
	/// <summary>
	/// These per-chapter maps are keyed by ChapterData.Index, while ZoneBGSprites above is keyed by
	/// zone index. Chapter 6 has only name and text entries, and only locked chapters have chain,
	/// lock and modal entries. Every lookup must therefore branch on the index or the lock state
	/// the same way Setup does.
	/// </summary>
	public static Dictionary<int, Sprite> ChapterCtnrSprites;
	public static Dictionary<int, Sprite> ChapterCBarSprites;
	public static Dictionary<int, Sprite> ChapterLogoSprites;
	public static Dictionary<int, Sprite> ChapterNameSprites;
	public static Dictionary<int, TextLabel> ChapterTextSprites;
	public static Dictionary<int, Sprite> ChapterStarSprites;
	public static Dictionary<int, Sprite> InactivePageSprites;
	public static Dictionary<int, Sprite> LeftChainSprites;
	public static Dictionary<int, Sprite> RightChainSprites;
	public static Dictionary<int, Sprite> ChapterLockSprites;
	
	/// <summary>
	/// Has an entry for every chapter, and is true exactly when that chapter has modal, chain and
	/// lock sprites. Chapter 6 is always false here and is gated by the GHP flags instead.
	/// </summary>
	public static Dictionary<int, bool> ChapterLocks;
	public static Dictionary<int, GUIPanel> ChapterModals;
	
	/// <summary>
	/// Pieces of the chapter 6 card. GH_P1 to GH_P3 and GH_I1 to GH_I3 are each lit or dimmed by
	/// the matching CritterEscape.GHP flag.
	/// </summary>
	public static Sprite GH_BG;
	public static Sprite GH_P1;
	public static Sprite GH_P2;
	public static Sprite GH_P3;
	public static Sprite GH_I1;
	public static Sprite GH_I2;
	public static Sprite GH_I3;
	// End Data Dictionaries
	
	public static int mLoadingLayer;
	
	/// <summary>
	/// Title atlas for the current language, kept so ShowPurchaseDialogue can rebuild LoadingBG.
	/// mLoadingLayer above is the layer index that Setup creates and returns.
	/// </summary>
	public static Material mTitleAtlas;
	
	/// <summary>
	/// Stays false until the first press after Setup. DoUpdate waits for it before snapping, so the
	/// starting TouchX is left alone until the user touches the screen.
	/// </summary>
	public static bool HasTouched = false;
	
	/// <summary>
	/// Builds the whole screen on a new SpriteCollection layer and returns that layer's index.
	/// Every dictionary is recreated and lastChapter is reset, so a second call starts empty rather
	/// than adding duplicate keys.
	/// </summary>
	public static int Setup() 
	{
		HasTouched = false;
		
		Material backgroundMat = (Material)Resources.Load("GUI/Materials/Backgrounds/mStoreBG");
		Material genericMat = (Material)Resources.Load("GUI/Materials/Generic/mChapterAtlas");
		
		// The logos of chapters 2 and 3 and the name of chapter 4 come from this per-language
		// atlas. Each path uses CurrentLanguage as both the folder and the file suffix.
		Material languageBasedMat = (Material)Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mLiteAtlas_" + CritterEscape.CurrentLanguage);
		mTitleAtlas = (Material)Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage);
		
		isLoadingLevel = false;
		
		// Every sprite and label below is pushed onto this one new layer.
		int newIndex = SpriteCollection.AddLayer();
		
		mLoadingLayer = newIndex;
		
		ZoneBGSprites 			= new Dictionary<int, Sprite>();
		ChapterCtnrSprites 		= new Dictionary<int, Sprite>();
		ChapterCBarSprites 		= new Dictionary<int, Sprite>();
		ChapterLogoSprites 		= new Dictionary<int, Sprite>();
		ChapterNameSprites 		= new Dictionary<int, Sprite>();
		ChapterTextSprites 		= new Dictionary<int, TextLabel>();
		ChapterStarSprites 		= new Dictionary<int, Sprite>();
		InactivePageSprites 	= new Dictionary<int, Sprite>();
		LeftChainSprites 		= new Dictionary<int, Sprite>();
		RightChainSprites 		= new Dictionary<int, Sprite>();
		ChapterLockSprites		= new Dictionary<int, Sprite>(); 
		ChapterModals			= new Dictionary<int, GUIPanel>(); 
		
		ChapterLocks 			= new Dictionary<int, bool>();
		
		// Starts at -1 so that one increment per chapter leaves it at the highest page index.
		lastChapter = -1;
		
		Sprite newZoneBG;
		Sprite newChapterCtnr;
		Sprite newChapterCBar;
		Sprite newChapterLogo;
		Sprite newChapterName;
		TextLabel newChapterText;
		Sprite newStar;
		Sprite newInactivePage;
		Sprite newLeftChainCap;
		Sprite newRightChainCap;
		
		GUIPanel newLockModal;
		
		int totalStars = 0;
		
		// One full-screen background per zone; Redraw gives each the whole screen rect.
		foreach (ZoneData zData in CritterEscape.Zones)
		{
			newZoneBG = new Sprite(backgroundMat);
			SpriteCollection.PushBack(newIndex, newZoneBG);
			newZoneBG.TexturePosition = new Rect(0f, 0f, 1024f, 1024f);
			ZoneBGSprites.Add(zData.Index, newZoneBG);
				
			foreach (ChapterData cData in zData.Chapters)
			{
				// Chapter 6 is built from separate pieces instead of the common container, logo,
				// bar and star. It is never locked through ChapterLocks.
				if (cData.Index == 6)
				{
					ChapterLocks.Add(cData.Index, false);
					
					GH_BG = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, GH_BG);
					
					GH_P1 = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, GH_P1);
					GH_P1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_BrokenGrassHill1;
					
					GH_P2 = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, GH_P2);
					GH_P2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_BrokenGrassHill2;
					
					GH_P3 = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, GH_P3);
					GH_P3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_BrokenGrassHill3;
					
					GH_I1 = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, GH_I1);
				
					GH_I2 = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, GH_I2);
					GH_I2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_TeddyBearDimmed;
					
					GH_I3 = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, GH_I3);
					GH_I3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_CrayonDimmed;
					
					newChapterName = new Sprite(mTitleAtlas);
					SpriteCollection.PushBack(newIndex, newChapterName);
					ChapterNameSprites.Add(cData.Index, newChapterName);
					
					newChapterText = new TextLabel(newIndex, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
					ChapterTextSprites.Add(cData.Index, newChapterText);
					// With all three GHP flags set, the card shows the lit background, hides the
					// six pieces, and shows the butterfly total and the chapter name. Otherwise
					// the name's texture rect and the text are not set here.
					if (CritterEscape.GHP1 
						&& CritterEscape.GHP2 
						&& CritterEscape.GHP3)
					{
						GH_BG.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterButtonGrassyHill;
						GH_P1.Alpha = 0.0f;
						GH_P2.Alpha = 0.0f;
						GH_P3.Alpha = 0.0f;
						
						GH_I1.Alpha = 0.0f;
						GH_I2.Alpha = 0.0f;
						GH_I3.Alpha = 0.0f;
						newChapterText.SetText(CritterEscape.TotalButterfliesCollected.ToString());
	
						newChapterName.TexturePosition = cData.guiTextRect;
					}
					else
					{
						GH_BG.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterButtonGrassyHillDimmed;
						// Each collected piece shows at full alpha with its lit icon. A missing
						// one keeps a faint 0.2 panel and shows its dimmed icon at full alpha.
						if (CritterEscape.GHP1)
						{
							GH_I1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_Blocks;
							GH_P1.Alpha = 1.0f;
							GH_I1.Alpha = 1.0f;
						}
						else
						{
							GH_I1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_BlocksDimmed;
							GH_P1.Alpha = 0.2f;
							GH_I1.Alpha = 1.0f;
						}
						if (CritterEscape.GHP2)
						{
							GH_I2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_TeddyBear;
							GH_P2.Alpha = 1.0f;
							GH_I2.Alpha = 1.0f;
						}
						else
						{
							GH_I2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_TeddyBearDimmed;
							GH_P2.Alpha = 0.2f;
							GH_I2.Alpha = 1.0f;
						}
						if (CritterEscape.GHP3)
						{
							GH_I3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_Crayon;
							GH_P3.Alpha = 1.0f;
							GH_I3.Alpha = 1.0f;
						}
						else
						{
							GH_I3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_CrayonDimmed;
							GH_P3.Alpha = 0.2f;
							GH_I3.Alpha = 1.0f;
						}
					}
				}
				else
				{
					// Every other chapter gets a container, logo, completion bar, name, count text
					// and star, pushed in that order.
					newChapterCtnr = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, newChapterCtnr);
					newChapterCtnr.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterIconBG;
					ChapterCtnrSprites.Add(cData.Index, newChapterCtnr);
					
					// The logos of chapters 2 and 3 use the per-language atlas; the rest use the
					// shared chapter atlas.
					if (cData.Index == 2 || cData.Index == 3)
					{
						newChapterLogo = new Sprite(languageBasedMat);
					}
					else
					{
						newChapterLogo = new Sprite(genericMat);
					}
					SpriteCollection.PushBack(newIndex, newChapterLogo);
					newChapterLogo.TexturePosition = cData.guiLogoRect;
					ChapterLogoSprites.Add(cData.Index, newChapterLogo);
					
					newChapterCBar = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, newChapterCBar);
					newChapterCBar.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterCompletionPanel;
					ChapterCBarSprites.Add(cData.Index, newChapterCBar);

					if (cData.Index == 4)
					{
						newChapterName = new Sprite(languageBasedMat);
					}
					else
					{
						newChapterName = new Sprite(mTitleAtlas);
					}
					SpriteCollection.PushBack(newIndex, newChapterName);
					newChapterName.TexturePosition = cData.guiTextRect;
					ChapterNameSprites.Add(cData.Index, newChapterName);
					
					newChapterText = new TextLabel(newIndex, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
					ChapterTextSprites.Add(cData.Index, newChapterText);
					
					newStar = new Sprite(genericMat);
					SpriteCollection.PushBack(newIndex, newStar);
					newStar.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar;
					ChapterStarSprites.Add(cData.Index, newStar);
					
					// Unlock rule: AllLevelsArePlayable opens everything, and chapters 2 and 3
					// need (Index - 1) * 36 achievements, i.e. 36 and 72. Any other chapter is
					// open.
					int AchievementCount = CritterEscape.GetAchievementCount();
					bool locked = true;
					if (CritterEscape.AllLevelsArePlayable)
					{
						locked = false;
					}
					else if (cData.Index == 2 || cData.Index == 3)
					{
						if (AchievementCount >= (cData.Index-1)*36)
						{
							locked = false;
						}
					}
					else
					{
						locked = false;
					}
					
					ChapterLocks.Add(cData.Index, locked);
					
					// A locked chapter gets the dimmer panel (314 x 316 scaled by AspectMod), two
					// chains and a lock, and its star and bar are hidden. Its text switches to the
					// grey font and shows three spaces, the threshold (e.g. 36 for chapter 2) and
					// a fixed suffix.
					if (locked)
					{
						newLockModal = new GUIPanel(newIndex, genericMat, GUIAtlas.ChapterAtlas_9SLICE_ChapterLockedDimmer);
						newLockModal.SetSize(new Vector2(314 * GUIAtlas.AspectMod.x, 316*GUIAtlas.AspectMod.y));
						ChapterModals.Add(cData.Index, newLockModal);
						
						// Chains & lock
						newLeftChainCap = new Sprite(genericMat);
						SpriteCollection.PushBack(newIndex, newLeftChainCap);
						newLeftChainCap.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LockedChapterChainLeft;
						LeftChainSprites.Add(cData.Index, newLeftChainCap);
				
						newRightChainCap = new Sprite(genericMat);
						SpriteCollection.PushBack(newIndex, newRightChainCap);
						newRightChainCap.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LockedChapterChainRight;
						RightChainSprites.Add(cData.Index, newRightChainCap);
						
						Sprite newLockedCtnr = new Sprite(genericMat);
						SpriteCollection.PushBack(newIndex, newLockedCtnr);
						newLockedCtnr.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LevelLockedSquareButton;
						ChapterLockSprites.Add(cData.Index, newLockedCtnr);

						newChapterText.FontMaterial = mTitleAtlas;
						newChapterText.FontMap = GUIAtlas.TitleAtlas_NUMBERS_Grey;
						
						newChapterText.SetText("   " + ((cData.Index - 1) * 36) + "S U");
						newStar.Alpha = 0.0f;
						newChapterCBar.Alpha = 0.0f;
					}
					else if (cData.Index == 0)
					{
						newStar.Alpha = 0.0f;
					}
					else if (cData.Index == 5)
					{
						newChapterCtnr.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterButtonBonusLevels;
						newStar.Alpha = 0.0f;
						
						int StarCount = 0;
						// Counts bonus levels L133 onward and stops at the first one whose "C"
						// value is 0, so the count is the unbroken run from the start, not a
						// total.
						for (int s = 1; s <= 15; ++s)
						{
							if (CritterEscape.LevelData["L" + (s + 132).ToString()]["C"] == 0)
							{
								break;
							}
							StarCount++;
						}
						
						newChapterText.SetText(StarCount + "/15");
					}
					else
					{
						int starCount = 0;
						foreach (LevelData lData in cData.Levels)
						{
							starCount += CritterEscape.LevelData["L" + (lData.Index+1)]["A"];
						}
						newChapterText.SetText(starCount + "/" + (cData.Levels.Count * 3));
						totalStars += starCount;
					}
				}
				
				// Runs for every chapter, including chapter 6 and locked ones.
				lastChapter++;
			}
		}
		
		// Page dots are made in a second pass, so they are pushed onto the layer after every
		// chapter sprite.
		foreach (ZoneData zData in CritterEscape.Zones)
		{		
			foreach (ChapterData cData in zData.Chapters)
			{
				newInactivePage = new Sprite(mTitleAtlas);
				SpriteCollection.PushBack(newIndex, newInactivePage);
				newInactivePage.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack;
				InactivePageSprites.Add(cData.Index, newInactivePage);
			}
		}
		
		// The social page sprites use a per-language social atlas.
		Material socialMat = (Material)Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mSocialAtlas_" + CritterEscape.CurrentLanguage);
		FacebookLikeButton = new Sprite(socialMat);
		SpriteCollection.PushBack(newIndex, FacebookLikeButton);
		FacebookLikeButton.TexturePosition = GUIAtlas.SocialAtlas_Graphic_FacebookLikeButton;
	
		FreeCrystalsAmount = new Sprite(socialMat);
		SpriteCollection.PushBack(newIndex, FreeCrystalsAmount);
		FreeCrystalsAmount.TexturePosition = GUIAtlas.SocialAtlas_Text_Crystalsxfifty;
		
		GetFreeCrystals = new Sprite(socialMat);
		SpriteCollection.PushBack(newIndex, GetFreeCrystals);
		GetFreeCrystals.TexturePosition = GUIAtlas.SocialAtlas_Text_GetFreeCrystals;
		
		LikeUs = new Sprite(socialMat);
		SpriteCollection.PushBack(newIndex, LikeUs);
		LikeUs.TexturePosition = GUIAtlas.SocialAtlas_Text_LikeUs;
		
		// An extra dot under key -1 stands for the social page, which sits one page before chapter
		// 0.
		newInactivePage = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(newIndex, newInactivePage);
		newInactivePage.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack;
		InactivePageSprites.Add(-1, newInactivePage);
		
		ChallengeCountImg = new Sprite(genericMat);
		SpriteCollection.PushBack(newIndex, ChallengeCountImg);
		ChallengeCountImg.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar;
				
		// A kerning of -2 tightens the digits. The text is totalStars over 396, e.g. 120/396.
		ChallengeCountText = new TextLabel(newIndex, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
		ChallengeCountText.Kerning = -2.0f;
		ChallengeCountText.SetText(totalStars + "/396");
		
		ButtonBack = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(newIndex, ButtonBack);
		ButtonBack.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;
		
		ImgActivePage = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(newIndex, ImgActivePage);
		ImgActivePage.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight;
		
		TitleWelk = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(newIndex, TitleWelk);
		TitleWelk.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WelkTitle;
		
		TitleTower = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(newIndex, TitleTower);
		TitleTower.TexturePosition = GUIAtlas.TitleAtlas_TEXT_TowerTitle;
		
		LoadingBG = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(newIndex, LoadingBG);
		LoadingBG.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
		// LoadingBG and Loading start invisible; GotoLevelSelect and PurchaseChapter raise their
		// alpha.
		LoadingBG.Alpha = 0f;
		
		Loading = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(newIndex, Loading);
		Loading.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading;
		Loading.Alpha = 0f;
			
		HoldCounter = 0f;
		lastDistance = 0f;
		// Opens on the current chapter's page, clamping negative values to 0. TouchX is then set
		// so that page is centered, e.g. chapter 2 on a 1000 px screen gives 2 * -1000 * 0.57 =
		// -1140.
		activePage = CritterEscape.CurrentChapter;
		if (activePage < 0f)
		{
			activePage = 0f;
		}
		TouchX = activePage * -Screen.width * dMod;
		TimeStarted = Time.time;
		TouchXAccel = 0f;
		
		Holding = false;
		
		Redraw(Screen.width, Screen.height);
	
		return newIndex;
	}

	/// <summary>
	/// Returns the scroll to page 0 with TouchX at 0. No Redraw happens here, so the sprites only
	/// move at the next Redraw.
	/// </summary>
	public static void ResetPositions()
	{
		activeZone = 0f;
		activeChapter = 0f;
		activePage = 0f;
		TouchX = 0f;
	}
	
	/// <summary>
	/// Recomputes every sprite rect from the screen size, TouchX and GUIAtlas.AspectMod, with sizes
	/// taken as texture size times AspectMod. Chapter i is centered at x = TouchX + i * modW +
	/// centerX. For example, TouchX -1140, modW 570 and centerX 500 put chapter 2 at 500 (the
	/// screen center) and chapter 3 at 1070.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{		
		float width = (float)screenWidth;
		float height = (float)screenHeight;
		float centerX = width * 0.5f;
		float centerY = height * 0.5f;
		float modW = width * dMod;
		
		float modX = GUIAtlas.AspectMod.x;
		float modY = GUIAtlas.AspectMod.y;
		
		Sprite zoneBG;
		Sprite newInactivePage;
		
		foreach (ZoneData zData in CritterEscape.Zones)
		{
			zoneBG = ZoneBGSprites[zData.Index];
			zoneBG.ScreenPosition = new Rect(0f, 0f, (float)screenWidth, (float)screenHeight);
				
			foreach (ChapterData cData in zData.Chapters)
			{
				if (cData.Index == 6)
				{
					// The chapter 6 pieces sit at fixed offsets from the card center, scaled by
					// modX and modY.
					GH_BG.ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - (((GH_BG.TexturePosition.width) * modX) * 0.5f),
						centerY - (((GH_BG.TexturePosition.height - 45f) * modY) * 0.5f),
						(GH_BG.TexturePosition.width * modX),
						(GH_BG.TexturePosition.height * modY));
					
					GH_P1.ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - 172*modX,
						centerY - (((GH_P1.TexturePosition.height - 35f) * modY) * 0.5f),
						(GH_P1.TexturePosition.width * modX),
						(GH_P1.TexturePosition.height * modY));
					
					GH_P2.ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - 21*modX,
						centerY - (((GH_P2.TexturePosition.height - 19f) * modY) * 0.5f),
						(GH_P2.TexturePosition.width * modX),
						(GH_P2.TexturePosition.height * modY));
					
					GH_P3.ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - 146*modX,
						(centerY + (26*modY)),
						(GH_P3.TexturePosition.width * modX),
						(GH_P3.TexturePosition.height * modY));
					
					GH_I1.ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - 140*modX,
						centerY - ((((GH_I1.TexturePosition.height) + 33f) * modY) * 0.5f),
						((GH_I1.TexturePosition.width) * modX),
						((GH_I1.TexturePosition.height) * modY));
				
					GH_I2.ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) + (40*modX),
						centerY - ((((GH_I2.TexturePosition.height) + 33f) * modY) * 0.5f),
						((GH_I2.TexturePosition.width) * modX),
						((GH_I2.TexturePosition.height) * modY));
						
					GH_I3.ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - (40*modX),
						(centerY + 48f*modY),
						(GH_I3.TexturePosition.width * modX),
						(GH_I3.TexturePosition.height * modY));
					
					ChapterNameSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - ((cData.guiTextRect.width) * 0.5f) * modX,
						centerY - ((225f + 10f) * modY * 0.5f),
						(cData.guiTextRect.width * modX),
						(cData.guiTextRect.height * modY));
						
					// The text's x is the card center minus TotalWidth * modX.
					ChapterTextSprites[cData.Index].SetPosition(new Rect((TouchX + (modW * cData.Index + centerX) - (ChapterTextSprites[cData.Index].TotalWidth * modX)),
						(centerY - ((ChapterTextSprites[cData.Index].TotalHeight - 255) * modY) * 0.5f), 0f, 0f));
				}
				else
				{
					// The container is drawn at a fixed 345 x 345 scaled size, while its x is
					// centered from the texture width.
					ChapterCtnrSprites[cData.Index].ScreenPosition = new Rect((TouchX + (modW * cData.Index + centerX) - (ChapterCtnrSprites[cData.Index].TexturePosition.width * modX * 0.5f)),
						centerY - (((ChapterCtnrSprites[cData.Index].TexturePosition.height - 45f) * modY) * 0.5f),
						345 * modX,
						345 * modY);
						
					// Chapter 0 gets no completion bar placement. Its logo sits 4 scaled px right
					// of center, and its text starts 70 scaled px left of center.
					if (cData.Index == 0)
					{
						ChapterLogoSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - (((cData.guiLogoRect.width * 0.5f)-4) * modX),
							centerY - ((cData.guiLogoRect.height-110f) * modY * 0.5f),
							cData.guiLogoRect.width * modX,
							cData.guiLogoRect.height * modY);
							
						ChapterTextSprites[cData.Index].SetPosition(new Rect((TouchX + (modW * cData.Index + centerX) - (70 * modX)),
							(centerY - ((ChapterTextSprites[cData.Index].TotalHeight - 265) * modY) * 0.5f), 0f, 0f));
					}
					else if (cData.Index <= 4)
					{
						ChapterCBarSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - (ChapterCBarSprites[cData.Index].TexturePosition.width * 0.5f) * modX,
							centerY - (((ChapterCBarSprites[cData.Index].TexturePosition.height - 270f) * modY) * 0.5f),
							ChapterCBarSprites[cData.Index].TexturePosition.width * modX,
							ChapterCBarSprites[cData.Index].TexturePosition.height * modY);
							
						if (cData.Index == 2)
						{
							ChapterLogoSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - ((cData.guiLogoRect.width * 0.5f) * modX),
								centerY - ((cData.guiLogoRect.height-65f) * modY * 0.5f),
								cData.guiLogoRect.width * modX,
								cData.guiLogoRect.height * modY);
						}
						else
						{
							ChapterLogoSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - ((cData.guiLogoRect.width * 0.5f) * modX),
								centerY - ((cData.guiLogoRect.height-45f) * modY * 0.5f),
								cData.guiLogoRect.width * modX,
								cData.guiLogoRect.height * modY);
						}
						
						ChapterTextSprites[cData.Index].SetPosition(new Rect((TouchX + (modW * cData.Index + centerX) - ((ChapterTextSprites[cData.Index].TotalWidth*0.5f + 20f) * modX)),
							(centerY - ((ChapterTextSprites[cData.Index].TotalHeight- 270) * modY) * 0.5f), 0f, 0f));
					}
					else if (cData.Index == 5)
					{
						ChapterTextSprites[cData.Index].SetPosition(new Rect((TouchX + (modW * cData.Index + centerX) - (70 * modX)),
							(centerY - ((ChapterTextSprites[cData.Index].TotalHeight-265) * modY * 0.5f)), 0f, 0f));
					}
					
					
					ChapterNameSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - ((cData.guiTextRect.width) * 0.5f) * modX,
						centerY - ((225f + 10f) * modY * 0.5f),
						(cData.guiTextRect.width * modX),
						(cData.guiTextRect.height * modY));
						
						
					ChapterStarSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) + (60*modX),
						centerY - ((((ChapterStarSprites[cData.Index].TexturePosition.height) - 270f) * modY) * 0.5f),
						(45*modX),
						(42*modY));
					
					// Lock overlays are placed only for locked chapters, the only ones with
					// entries in those dictionaries.
					if (ChapterLocks[cData.Index])
					{
						ChapterModals[cData.Index].SetPosition(new Vector2(TouchX + (modW * cData.Index + centerX), centerY + (21f*modY)));
						
						LeftChainSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - (180 * modX),
							centerY,
							LeftChainSprites[cData.Index].TexturePosition.width * modX,
							LeftChainSprites[cData.Index].TexturePosition.height * modY);
				
						RightChainSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) + (35 * modX),
							centerY,
							RightChainSprites[cData.Index].TexturePosition.width * modX,
							RightChainSprites[cData.Index].TexturePosition.height * modY);
							
						ChapterLockSprites[cData.Index].ScreenPosition = new Rect(TouchX + (modW * cData.Index + centerX) - (ChapterLockSprites[cData.Index].TexturePosition.width * 0.5f)*modX,
							centerY - ((ChapterLockSprites[cData.Index].TexturePosition.height * 0.5f - 20.0f)*modY), 
							ChapterLockSprites[cData.Index].TexturePosition.width*modX, 
							ChapterLockSprites[cData.Index].TexturePosition.height*modY);
					}
				}
				
				// Dot x runs right to left by index: centerX - (i - lastChapter / 2 + 0.5) * 40 *
				// modX - 12 * modX. With lastChapter 6 and modX 1, chapter 0 lands at centerX + 88
				// and chapter 6 at centerX - 152, 40 px apart. The dots do not scroll with TouchX.
				newInactivePage = InactivePageSprites[cData.Index];
				newInactivePage.ScreenPosition = new Rect(centerX - ((((float)cData.Index) - (lastChapter * 0.5f) + 0.5f) * 40f * modX) - 12.0f*modX,
					centerY + (220f * GUIAtlas.AspectY),
					24f * modX,
					24f * modY);
			}
		}
		
		// The social page is centered one page width left of chapter 0, at TouchX - modW +
		// centerX.
		FacebookLikeButton.ScreenPosition = new Rect(TouchX + -modW + centerX - ((FacebookLikeButton.TexturePosition.width) * modX * 0.5f),
			centerY - (((FacebookLikeButton.TexturePosition.height + 45f) * modY) * 0.5f),
			FacebookLikeButton.TexturePosition.width * modX,
			FacebookLikeButton.TexturePosition.height * modY);
		
		// This is the dot formula with i = -1, since -1 - lastChapter / 2 + 0.5 equals 0 -
		// lastChapter / 2 - 0.5. It sits 40 px right of chapter 0's dot, e.g. at centerX + 128.
		InactivePageSprites[-1].ScreenPosition = new Rect(centerX  - ((0 - (lastChapter * 0.5f) - 0.5f) * 40f * modX) - 12.0f*modX,
			centerY + (220f * GUIAtlas.AspectY),
			24f * modX,
			24f * modY);
		// Once the reward has been claimed, only GetFreeCrystals is placed, with its texture
		// switched to the BeSocial text.
		if (CritterEscape.HasObtainedFreeCrystalsFromFacebook)
		{
			GetFreeCrystals.TexturePosition = GUIAtlas.SocialAtlas_Text_BeSocial;
			GetFreeCrystals.ScreenPosition = new Rect(TouchX + -modW + centerX - ((GetFreeCrystals.TexturePosition.width) * modX * 0.5f),
				centerY - ((GetFreeCrystals.TexturePosition.height*0.5f - 110f) * modY),
				GetFreeCrystals.TexturePosition.width * modX,
				GetFreeCrystals.TexturePosition.height * modY);
		}
		else
		{
			FreeCrystalsAmount.ScreenPosition = new Rect(TouchX + -modW + centerX - ((FreeCrystalsAmount.TexturePosition.width) * modX * 0.5f),
				centerY - ((FreeCrystalsAmount.TexturePosition.height*0.5f - 150f) * modY),
				FreeCrystalsAmount.TexturePosition.width * modX,
				FreeCrystalsAmount.TexturePosition.height * modY);
		
			GetFreeCrystals.ScreenPosition = new Rect(TouchX + -modW + centerX - ((GetFreeCrystals.TexturePosition.width) * modX * 0.5f),
				centerY - ((GetFreeCrystals.TexturePosition.height*0.5f - 110f) * modY),
				GetFreeCrystals.TexturePosition.width * modX,
				GetFreeCrystals.TexturePosition.height * modY);
			
			LikeUs.ScreenPosition = new Rect(TouchX + -modW + centerX - ((LikeUs.TexturePosition.width) * modX * 0.5f),
				centerY - ((LikeUs.TexturePosition.height*0.5f + 150f) * modY),
				LikeUs.TexturePosition.width * modX,
				LikeUs.TexturePosition.height * modY);
		}
		// The star icon is centered 30 scaled px in from the bottom-right corner, and the count
		// text ends 10 scaled px left of it.
		ChallengeCountImg.ScreenPosition = new Rect(width - (30f * modX) - ((ChallengeCountImg.TexturePosition.width) * modX * 0.5f),
			height - (30f * modY) - ((ChallengeCountImg.TexturePosition.height) * modY * 0.5f),
			ChallengeCountImg.TexturePosition.width * modX,
			ChallengeCountImg.TexturePosition.height * modY);
			
		ChallengeCountText.SetPosition(new Rect(ChallengeCountImg.ScreenPosition.x - ((ChallengeCountText.TotalWidth + 10f) * modX),
				height - (26f * modY) - ((ChallengeCountText.TotalHeight) * modY * 0.5f),
				0f, 0f));
		
		// The active dot uses the same dot formula with activePage, so it covers the dot of the
		// centered page, including -1.
		ImgActivePage.ScreenPosition = new Rect(centerX - (activePage - lastChapter * 0.5f + 0.5f) * 40f * modX - 12.0f*modX,
			centerY + 220f*GUIAtlas.AspectY,
			24f * modX,
			26f * modY);
		
		// The back button is centered 65 scaled px from the left edge, at the top.
		ButtonBack.ScreenPosition = new Rect((65f - (ButtonBack.TexturePosition.width * 0.5f)) * modX,
			0.2f,
			ButtonBack.TexturePosition.width * modX,
			ButtonBack.TexturePosition.height * modY);
		
		// The two title parts sit either side of the screen center with a 40 scaled px gap between
		// them.
		TitleWelk.ScreenPosition = new Rect(centerX - ((TitleWelk.TexturePosition.width + 20f)*modX),
			15*modY,
			TitleWelk.TexturePosition.width * modX,
			TitleWelk.TexturePosition.height * modY);
		
		TitleTower.ScreenPosition = new Rect(centerX + 20 * modX,
			15*modY,
			TitleTower.TexturePosition.width * modX,
			TitleTower.TexturePosition.height * modY);
			
		LoadingBG.ScreenPosition = new Rect(0f, 0f, (float)screenWidth, (float)screenHeight);
		Loading.ScreenPosition = new Rect(centerX - ((Loading.TexturePosition.width * modX) * 0.5f),
			centerY - ((Loading.TexturePosition.height * modY) * 0.5f),
			Loading.TexturePosition.width * modX,
			Loading.TexturePosition.height * modY);
	}
	
	/// <summary>
	/// Reports the seconds since Setup as a tracking event; it does not remove any sprites.
	/// </summary>
	public static void Close()
	{
		CritterEscape.TrackEvent("Time Logged In Chapter Select", Time.time - TimeStarted, true);
	}
	
	/// <summary>
	/// Starts the per-frame loop in Awake, so input handling runs from the first frame.
	/// </summary>
	void Awake()
	{
		StartCoroutine(CoroutineUpdate());
	}

	/// <summary>
	/// Publishes this component as ChapterSelectInstance.
	/// </summary>
	void Start()
	{
		ChapterSelectInstance = this;
		
		switch (CritterEscape.ProductionAPI)
		{
			case(CritterEscape.ProductionAPIs.MOBAGE):
				break;
		}
	}
	
	/// <summary>
	/// Loops forever, one pass per frame after rendering. While isLoadingLevel is set, each pass
	/// calls LoadLevel instead of reading input.
	/// </summary>
	private IEnumerator CoroutineUpdate()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			
			if (isLoadingLevel)
			{				
				CritterEscape.LoadLevel(LevelToLoad);
			}
			else
			{
				DoUpdate();
			}
		}
	}
	
	/// <summary>
	/// Escape returns to the start menu, and the Menu key skips the frame. Otherwise DoClick
	/// handles the pointer. Then, once HasTouched is set and no drag is under way, TouchX eases
	/// toward a page boundary and snaps exactly when the step drops below 1 px.
	/// </summary>
	private void DoUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CritterEscape.DisplayMenu("StartMenu");
			return;
		}
		if (Input.GetKeyDown(KeyCode.Menu))
		{
			return;
		}
		
		
		// Page width in pixels; all the paging math below uses it.
		float width = Screen.width * dMod;
		
		float newDistance = 0;
		
		if (newDistance != 0f)
		{
			TouchX -= newDistance;
			if (TouchX > width * 1.48f)
			{
				TouchX = width * 1.48f;
			}
			if (TouchX < (lastChapter + 1f - 0.52f) * width * -1f)
			{
				TouchX = (lastChapter + 1f - 0.52f) * width * -1f;
			}
			if (newDistance > 0)
			{
				TouchXAccel = 1f;
			}
			else if (newDistance < 0)
			{
				TouchXAccel = -1f;
			}
			Holding = true;
		}
		else
		{
			// Reads this frame's button state, lets DoClick compare it with last frame's, then
			// stores it for the next frame's edge test.
			Holding = false;
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
		}
		
		// jolt is the distance left to travel to the chosen boundary. A positive value raises
		// TouchX, moving toward earlier pages.
		float jolt = 0f;
		
		if (HasTouched)
		{		
			// Above 0, TouchX lies between page 0 (TouchX 0) and the social page (TouchX = width).
			// Past 0.9 widths it eases on to the social page. Otherwise it falls back to page 0
			// after a leftward drag (TouchXAccel > 0), or keeps growing toward the social page.
			// Beyond 1.1 widths, jolt turns negative and pulls TouchX back down.
			if (TouchX > 0f)
			{
				jolt = TouchX;
				if (jolt > width * 1.1f)
				{
					jolt = width - jolt;
				}
				
				if (jolt > width * 0.9f)
				{
					jolt = width - jolt;
				}
				else if (TouchXAccel > 0) //if we were moving to the right, let's fling it!
				{
					jolt = -(width - jolt);
				} //if we're flinging it and the tile doesn't swap, we'll snap back.
			}
			else
			{
				// At or below 0, jolt is how far TouchX has passed the boundary to its right; for
				// example, width 570 and TouchX -600 give 30, easing back to -570. After a
				// leftward drag past a tenth of a page, and short of the last page, it becomes the
				// negative remainder: TouchX -1100 gives 530, then -40, easing on to -1140.
				jolt = (-TouchX % width);
				if (jolt > width * 0.1f && TouchXAccel > 0 && TouchX > (lastChapter * -width)) //if we were moving to the right, let's fling it!
				{
					jolt = (width - jolt) * -1;
				}
				
				// Past nine tenths of a page after a rightward drag, it also moves on to that
				// nearer, more negative boundary.
				if (jolt > width * 0.9f && TouchXAccel < 0)
				{
					jolt = (width - jolt) * -1;
				} //if we're flinging it and the tile doesn't swap, we'll snap back.
			
			}
		}
		
		// activePage rounds to the nearest page, e.g. TouchX -900 / 570 = 1.58 gives page 2.
		// activeChapter instead floors over the full Screen.width.
		activePage = Mathf.Round(-TouchX / width);
		
		activeChapter = Mathf.Floor(-TouchX / Screen.width);
		
		// Finds the zone whose running chapter total first exceeds activeChapter; zones of 4 and 3
		// chapters put activeChapter 5 in the second zone. If none is found, this local zIndex,
		// which is separate from the field, stays 0.
		int chapterCount = 0;
		int zIndex = 0;
		foreach (ZoneData zData in CritterEscape.Zones)
		{
			chapterCount += zData.Chapters.Count;
			if (chapterCount > activeChapter)
			{
				zIndex = zData.Index;
				break;
			}
		}
		
		activeZone = zIndex;
		
		// Each frame covers 5 * deltaTime of the remaining distance, about a twelfth at 60 fps, so
		// the motion slows near the target. Under 1 px left, TouchX snaps to the exact multiple of
		// width.
		if (!Holding && HasTouched)
		{
			TouchX += (jolt * Time.deltaTime * 5);
			if (Mathf.Abs(jolt) < 1)
			{
				TouchX = Mathf.Round(TouchX / width) * width;
			}
		}
		
		// Redraws while dragging or while the snap step changes. Once jolt settles on the same
		// value, later frames skip Redraw.
		if (Holding || jolt != lastDistance)
		{
			Redraw(Screen.width, Screen.height);
		}
		lastDistance = jolt;
	}
	
	/// <summary>
	/// Handles one frame of pointer input, so DoUpdate must set the last/this frame flags before
	/// calling it. A release is a tap when the button was held under 1 s and x moved under 15 px
	/// since the previous call. The press and release points must both fall inside the same
	/// button's rect. After 0.05 s of holding, the pages follow the pointer's x change instead.
	/// </summary>
	public void DoClick()
	{
		float x = Input.mousePosition.x;
		// Input.mousePosition has y up from the bottom. Flipping it matches the top-down y of the
		// sprite rects, where the back button sits near y 0.
		float y = Screen.height - Input.mousePosition.y;
	
		// Press edge: this records the start point for both tap and drag, and enables snapping.
		if (!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseHold = new Vector2(x, y);
			mouseDown = new Vector2(x, y);
			
			HasTouched = true;
		}
		
		// Taps and drags are ignored while a level loads or after a chapter tap; the press edge
		// above still records the start point.
		if (!isLoadingLevel && !isTapped)
		{
			if (mouseDownLastFrame && !mouseDownThisFrame)
			{
				mouseUp = new Vector2(x, y);
				
				if (HoldCounter < 1f)
				{
					// mouseHold holds the previous call's position, so this tests movement in the
					// final frame only, 15 px either way.
					if (x - 15f <= mouseHold.x && x + 15f >= mouseHold.x)
					{
						foreach (ZoneData zData in CritterEscape.Zones)
						{
							foreach (ChapterData cData in zData.Chapters)
							{
								// Only the centered, unlocked chapter accepts a tap. Chapter 6
								// also needs all three GHP flags unless every level is playable.
								if (!ChapterLocks[cData.Index] && cData.Index == activePage)
								{
									if (cData.Index == 6)
									{
										if (GH_BG.ScreenPosition.Contains(mouseDown))
										{
											if (GH_BG.ScreenPosition.Contains(mouseUp))
											{
												if (CritterEscape.AllLevelsArePlayable 
													|| 
													(CritterEscape.GHP1 
													&& CritterEscape.GHP2 
													&& CritterEscape.GHP3))
												{
													cIndex = cData.Index;
													zIndex = zData.Index;
													StartCoroutine("GotoLevelSelect");
												}
											}
										}
									}
									else
									{
										if (ChapterCtnrSprites[cData.Index].ScreenPosition.Contains(mouseDown))
										{
											if (ChapterCtnrSprites[cData.Index].ScreenPosition.Contains(mouseUp))
											{
												cIndex = cData.Index;
												zIndex = zData.Index;
												StartCoroutine("GotoLevelSelect");
											}
										}
									}
								}
							}
						}
					}
					
					// The like and back buttons are tested on every short release, without the 15
					// px check.
					if (FacebookLikeButton.ScreenPosition.Contains(mouseDown))
					{
						if (FacebookLikeButton.ScreenPosition.Contains(mouseUp))
						{
							StartCoroutine("FacebookLikeButtonHit");
						}
					}
					
					if (ButtonBack.ScreenPosition.Contains(mouseDown))
					{				
						if (ButtonBack.ScreenPosition.Contains(mouseUp))
						{
							StartCoroutine("BackHit");
						}
					}
				}
			}
			// While the button is held on both frames, the pages follow the pointer after 0.05 s.
			// Moving from x 400 to 380 subtracts 20 from TouchX, which is then clamped to
			// [-(lastChapter + 0.48) * width, 1.48 * width].
			if (mouseDownLastFrame && mouseDownThisFrame)
			{
				if (HoldCounter > 0.05f)
				{
					float width = Screen.width * dMod;
					
					float newDistance = mouseHold.x - x;
					TouchX -= newDistance;
					if (TouchX > width * 1.48f)
					{
						TouchX = width * 1.48f;
					}
					if (TouchX < (lastChapter + 1f - 0.52f) * width * -1f)
					{
						TouchX = (lastChapter + 1f - 0.52f) * width * -1f;
					}
					if (newDistance > 0)
					{
						TouchXAccel = 1f;
					}
					else if (newDistance < 0)
					{
						TouchXAccel = -1f;
					}
					Holding = true;
				}
				HoldCounter += Time.deltaTime;
			}
			else
			{
				HoldCounter = 0f;
				Holding = false;
			}
		}
		// Stored on every call, even when input is ignored, so the next call measures movement
		// from this frame.
		mouseHold = new Vector2(x, y);
	}
	
	/// <summary>
	/// Animates the chosen card (skipped when cIndex is 5), dims the screen and waits 0.4 s. It
	/// then records chapter 2 or 3 in PlayerPrefs, makes it current, and switches menus to NONE and
	/// back to ChapterSelect. The animation uses cIndex, while the stored flag uses theChapter.
	/// </summary>
	private IEnumerator PurchaseChapter(int theChapter)
	{
		isTapped = true;
		if (cIndex != 5)
		{
			SelrolinGUIInterpolation.InterpolateGUI(ChapterCtnrSprites[cIndex], 
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1f, 0f, 0f), 
				new Vector3(1f, 0f, 0f), 
				2.0f);
			
			SelrolinGUIInterpolation.InterpolateGUI(ChapterLogoSprites[cIndex], 
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1f, 0f, 0f), 
				new Vector3(1f, 0f, 0f), 
				2.0f);
				
			SelrolinGUIInterpolation.InterpolateGUI(ChapterNameSprites[cIndex], 
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1f, 0f, 0f), 
				new Vector3(1f, 0f, 0f), 
				2.0f);
				
			SelrolinGUIInterpolation.InterpolateGUI(ChapterStarSprites[cIndex], 
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1f, 0f, 0f), 
				new Vector3(1f, 0f, 0f), 
				2.0f);
		}
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		// Only the dimmer is raised here; the Loading text stays hidden.
		LoadingBG.Alpha = 0.85f;
		
		yield return new WaitForSeconds(0.4f);
		
		switch (theChapter)
		{
			case(2):
				PreviewLabs.PlayerPrefs.SetInt("CHP2", 1);
				CritterEscape.CurrentChapter = 2;
				break;
			case(3):
				PreviewLabs.PlayerPrefs.SetInt("CHP3", 1);
				CritterEscape.CurrentChapter = 3;
				break;
			default:
				Debug.Log("Purchasing Unknown Chapter [" + theChapter + "]");
				break;
		}
		
		CritterEscape.DisplayMenu("NONE");
		CritterEscape.DisplayMenu("ChapterSelect");
	}
	
	/// <summary>
	/// Animates the button, plays the click and waits 0.4 s. On first use it grants 50 crystals,
	/// marks the reward both in memory and in PlayerPrefs under "FFBC", tracks the event, re-opens
	/// this menu and opens a page. Later uses only open a page.
	/// </summary>
	private IEnumerator FacebookLikeButtonHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(FacebookLikeButton, 
			SelrolinGUIInterpolation.ModTypes.SCALE, 
			SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
			new Vector3(1f, 0f, 0f), 
			new Vector3(1f, 0f, 0f), 
			2.0f);
				
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f);
		
		if (CritterEscape.HasObtainedFreeCrystalsFromFacebook)
		{
			Application.OpenURL("http://www.game-site.example/facebook.php");
		}
		else
		{
			CritterEscape.PlayerCrystalsEarned += 50;
			CritterEscape.HasObtainedFreeCrystalsFromFacebook = true;
			PreviewLabs.PlayerPrefs.SetInt("FFBC", 1);
			CritterEscape.TrackEvent("userLikedUsOnFacebook");
			CritterEscape.DisplayMenu("NONE");
			CritterEscape.DisplayMenu("ChapterSelect");
			Application.OpenURL("http://www.game-site.example/like.html");
		}
	}
	
	/// <summary>
	/// Animates the back button, plays the click and waits 0.4 s before showing the start menu.
	/// </summary>
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, 
			SelrolinGUIInterpolation.ModTypes.SCALE, 
			SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
			new Vector3(1f, 0f, 0f), 
			new Vector3(1f, 0f, 0f), 
			2.0f);
				
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f);
		
		CritterEscape.DisplayMenu("StartMenu");
	}
	
	/// <summary>
	/// Sets isTapped so no further taps are taken. It animates the card, except for chapter 6,
	/// which has no container, logo or star sprites, then plays the click and waits 0.4 s. Chapters
	/// 0 and 6 go straight to level 1: the loading overlay shows, and isLoadingLevel hands control
	/// to CoroutineUpdate. Other chapters open LevelSelect for that chapter.
	/// </summary>
	private IEnumerator GotoLevelSelect()
	{
		isTapped = true;
		
		if (cIndex != 6)
		{
			SelrolinGUIInterpolation.InterpolateGUI(ChapterCtnrSprites[cIndex], 
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1f, 0f, 0f), 
				new Vector3(1f, 0f, 0f), 
				2.0f);
			
			SelrolinGUIInterpolation.InterpolateGUI(ChapterLogoSprites[cIndex], 
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1f, 0f, 0f), 
				new Vector3(1f, 0f, 0f), 
				2.0f);
				
			SelrolinGUIInterpolation.InterpolateGUI(ChapterNameSprites[cIndex], 
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1f, 0f, 0f), 
				new Vector3(1f, 0f, 0f), 
				2.0f);
				
			SelrolinGUIInterpolation.InterpolateGUI(ChapterStarSprites[cIndex], 
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1f, 0f, 0f), 
				new Vector3(1f, 0f, 0f), 
				2.0f);
		 }
		
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f);
		if (cIndex == 0)
		{
			CritterEscape.CurrentZone = 0;
			CritterEscape.CurrentChapter = 0;
			CritterEscape.CurrentLevel = 1;
			// Only the chapter 0 path sets CurrentPrologueLevel.
			CritterEscape.CurrentPrologueLevel = 1;
			
			LoadingBG.Alpha = 0.85f;
			Loading.Alpha = 1f;
			
			isLoadingLevel = true;
			LevelToLoad = 1;
		}
		else if (cIndex == 6)
		{
			CritterEscape.CurrentZone = 0;
			CritterEscape.CurrentChapter = 6;
			CritterEscape.CurrentLevel = 1;
			
			LoadingBG.Alpha = 0.85f;
			Loading.Alpha = 1f;
			
			isLoadingLevel = true;
			LevelToLoad = 1;
		}
		else
		{
			LevelSelect.ResetCurrentLevel();
			CritterEscape.CurrentZone = 0;
			CritterEscape.CurrentChapter = cIndex;
			CritterEscape.DisplayMenu("LevelSelect");
		}
	}
	
	/// <summary>
	/// Clears the panel flag and the dimmer unless the dialogue was marked not skippable. LoadingBG
	/// is null if Setup has not yet run.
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
	
	/// <summary>
	/// Does the same as AlertButtonClicked, but for a cancel.
	/// </summary>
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
	/// The skippable form of the dialogue.
	/// </summary>
	public static void ShowPurchaseDialogue(string title, string msg)
	{
		ShowPurchaseDialogue(title, msg, false);
	}
	
	/// <summary>
	/// Marks the panel as shown, removes the old LoadingBG if there is one, and pushes a fresh
	/// full-screen sprite at 0.85 alpha onto the end of the loading layer. It relies on
	/// mLoadingLayer and mTitleAtlas from the last Setup. Afterwards every use of LoadingBG, Redraw
	/// included, refers to the new sprite.
	/// </summary>
	public static void ShowPurchaseDialogue(string title, string msg, bool notSkippable)
	{		
		ShowingErrorPanel = true;
		CannotSkipDialogue = notSkippable;
		
		if (LoadingBG != null)
		{
			SpriteCollection.Remove(mLoadingLayer, LoadingBG);
		}
		LoadingBG = null;
		
		if (LoadingBG == null)
		{
			LoadingBG = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
		}
		LoadingBG.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
		LoadingBG.ScreenPosition = new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
		LoadingBG.Alpha = 0.85f;
	}
}
