/*
 * Builds and runs a paged level-select screen for the current chapter. Setup loads materials,
 * creates one sprite set per level on a new SpriteCollection layer, and returns that layer. Redraw
 * positions everything from the shared static state, shifting the level grid by TouchX so that
 * pages scroll. Once the component is awake, a coroutine runs DoUpdate after each frame: DoClick
 * reads the pointer, the pages are dragged or eased toward the nearest page, and the screen is
 * redrawn when it moves. Taps start coroutines that shift a page, open another menu, or flag a
 * level load that the loop then carries out instead of DoUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// ----------------------------------------------------------------
// Title: LevelSelect
// Description: Class for the level select menu
// ----------------------------------------------------------------

public class LevelSelect : MonoBehaviour{

    // Static Sprite References
    public static Sprite Background;
    /// <summary>
    /// Chapter title sprite; Setup picks its material by chapter index and its atlas region from
    /// Chapter.guiTextRect.
    /// </summary>
    public static Sprite Name;
    
    /// <summary>
    /// Icon drawn near the bottom-right corner, with ChallengeCountText placed to its left.
    /// </summary>
    public static Sprite ChallengeCountImg;
    
    /// <summary>
    /// Shows stars earned out of three per level, or the achievement count when the chapter index
    /// is 5.
    /// </summary>
    public static TextLabel ChallengeCountText;
    /// <summary>
    /// Created for every chapter, but Setup sets its text and Redraw positions it only for chapter
    /// index 5.
    /// </summary>
    public static TextLabel DescriptionText;

    // Title References
    public static Sprite TitleWelk;
    public static Sprite TitleTower;
    
    // Loading Reference
    public static Sprite Loading;
    /// <summary>
    /// Both loading sprites start fully transparent; GotoLevel raises their alpha just before the
    /// level load is flagged.
    /// </summary>
    public static Sprite LoadingBG;
    
    // Assign Button Sprites
    public static Sprite ButtonBack = null;
    /// <summary>
    /// Opens the store through StoreHit; Redraw places it at the top-right corner.
    /// </summary>
    public static Sprite ButtonStore = null;
    /// <summary>
    /// Drawn at the left edge, level with the bottom-right count icon.
    /// </summary>
    public static TextLabel redStoneText;
    
    // Paging Graphics
    public static Sprite ArrowLeft;
    /// <summary>
    /// Redraw gives each arrow a zero-size rect when there is no page in its direction, so
    /// Rect.Contains never matches and a tap on it does nothing.
    /// </summary>
    public static Sprite ArrowRight;
    /// <summary>
    /// Light dot that marks the current page; it is only created when there is more than one page.
    /// </summary>
    public static Sprite ImgActivePage;

    /// <summary>
    /// Pointer positions with y measured down from the top: mouseDown at press, mouseUp at release,
    /// mouseHold at the previous frame.
    /// </summary>
    protected Vector2 mouseDown;
    protected Vector2 mouseUp;
    protected Vector2 mouseHold;
    
    /// <summary>
    /// Pointer state from the previous and current frame; DoClick compares them to detect the press
    /// and release edges.
    /// </summary>
    protected bool mouseDownLastFrame = false;
    protected bool mouseDownThisFrame = false;

    // Currently Loading
    public static bool isLoadingLevel = false;
    /// <summary>
    /// One-based level number passed to CritterEscape.LoadLevel; GotoLevel sets it to lIndex + 1.
    /// </summary>
    public static int LevelToLoad = 0;
    
    /// <summary>
    /// Zero-based page number, kept as a float because Mathf computes it; DoUpdate derives it from
    /// TouchX.
    /// </summary>
    public static float activePage = 0;
    /// <summary>
    /// Zero-based index of the last page, with 12 levels per page.
    /// </summary>
    public static float lastPage = 0;
    
    /// <summary>
    /// Both are resolved in Setup from CritterEscape's current zone and chapter indices.
    /// </summary>
    public static ZoneData Zone;
    public static ChapterData Chapter;
    
    /// <summary>
    /// Horizontal pixel offset added to every level sprite; page n rests at TouchX = -n *
    /// Screen.width.
    /// </summary>
    public static float TouchX = 0;            // Physics
    /// <summary>
    /// Only ever set to 1, -1 or 0; the snap logic in DoUpdate reads it to decide which page to
    /// ease toward.
    /// </summary>
    public static float TouchXAccel = 0;    // Physics - represents direction the finger is moving when released.
    /// <summary>
    /// Snap distance from the previous DoUpdate; a change in it is one of the two triggers for a
    /// redraw.
    /// </summary>
    public static float lastDistance;
    public static bool Holding = false;     // Physics - is mouse/finger down?
    /// <summary>
    /// Seconds the pointer has been held down. Dragging starts after 0.05, and a level tap counts
    /// only if the hold lasted under 1 second or the pointer did not move.
    /// </summary>
    public static float HoldCounter = 0;   // time holding down.
    /// <summary>
    /// Close reports the seconds elapsed since this time.
    /// </summary>
    public static float TimeStarted = 0;
    
    // Sprites On The Level Select Screen - Stored In A Dictionary To Make It Easy To Make The Locked Levels
    public static Dictionary<int, Sprite> LevelUnlockedSprites;
    public static Dictionary<int, Sprite> LevelLockedSprites;
    /// <summary>
    /// For bonus levels, this dictionary holds the red crystal instead of a star.
    /// </summary>
    public static Dictionary<int, Sprite> LevelStar1Sprites;
    public static Dictionary<int, Sprite> LevelStar2Sprites;
    public static Dictionary<int, Sprite> LevelStar3Sprites;
    public static Dictionary<int, Sprite> LevelPageSprites;
    /// <summary>
    /// Number labels exist only for unlocked levels.
    /// </summary>
    public static Dictionary<int, TextLabel> LevelTextSprites;
    /// <summary>
    /// Keyed by page number from 0 to lastPage.
    /// </summary>
    public static Dictionary<int, Sprite> InactivePageSprites;
    
    /// <summary>
    /// DoClick stores the tapped level's Index and grid key here; GotoLevel reads them.
    /// </summary>
    protected int lIndex = 0;
    protected int aIndex = 0;

    /// <summary>
    /// Once a level has been chosen, this blocks any further level taps.
    /// </summary>
    protected bool isTapped = false;
    /// <summary>
    /// True while LeftHit or RightHit is animating; during that time dragging and snap easing are
    /// suspended.
    /// </summary>
    protected bool Shifting = false;
    
    
    // ----------------------------------------------------------------
    // Title: Setup
    // Description: Sets up all the graphics and memory for the level select screen.
    // ----------------------------------------------------------------
    public static int Setup()
    {
        // Every sprite created below is pushed onto this layer, and the layer is returned to the
        // caller.
        int layer = SpriteCollection.AddLayer ();
		
        // Setup Graphics
        Material backgroundMaterial = Resources.Load("GUI/Materials/Backgrounds/mStoreBG") as Material;
        Material levelMaterial = Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material;
        // The title and misc atlases are chosen by the current language name, which forms part of
        // the resource path.
        Material titleMaterial = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage) as Material;
        Material miscMat = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mLiteAtlas_" + CritterEscape.CurrentLanguage) as Material;


        // Sprite Storage
        LevelPageSprites = new Dictionary<int, Sprite>();
        LevelUnlockedSprites = new Dictionary<int, Sprite>();
        LevelLockedSprites = new Dictionary<int, Sprite>();
        LevelStar1Sprites = new Dictionary<int, Sprite>();
        LevelStar2Sprites = new Dictionary<int, Sprite>();
        LevelStar3Sprites = new Dictionary<int, Sprite>();
        LevelTextSprites = new Dictionary<int, TextLabel>();
        InactivePageSprites = new Dictionary<int, Sprite>();
        
        Zone = CritterEscape.Zones[CritterEscape.CurrentZone];
        Chapter = Zone.Chapters[CritterEscape.CurrentChapter];
        
        // The division by 12f is done in floating point so Ceil can round up. For example, 30
        // levels gives ceil(2.5) - 1 = 2, meaning three pages.
        lastPage = Mathf.Ceil (Chapter.Levels.Count /12f) - 1;
        

        Background = new Sprite(backgroundMaterial);
        SpriteCollection.PushBack(layer, Background);
        // Uses the whole 1024 by 1024 texture.
        Background.TexturePosition = new Rect(0f, 0f, 1024, 1024);
        

        ArrowRight = new Sprite(levelMaterial);
        SpriteCollection.PushBack(layer, ArrowRight);
        ArrowRight.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ArrowRight;

        ArrowLeft = new Sprite(levelMaterial);
        SpriteCollection.PushBack(layer, ArrowLeft);
        ArrowLeft.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ArrowLeft;
        
        //set this depending on the chapter
        if (Chapter.Index == 4)
        {
        	// Chapter index 4 takes its name graphic from the misc atlas; every other chapter uses
        	// the title atlas.
        	Name = new Sprite(miscMat);
        }else
        {
        	Name = new Sprite(titleMaterial);
       	}
        
        
        SpriteCollection.PushBack(layer, Name);
        Name.TexturePosition = Chapter.guiTextRect;

        //get level total stars earned
        int totalStarsEarned = 0;

        // Normal World + Design Levels
        foreach (LevelData level in Chapter.Levels) {
            // Grid slot for this level. It is the dictionary key, and xIndex + 1 is the number
            // shown on the button.
            int xIndex = CritterEscape.GetAdjustedIndex(level.Index + 1);
            
            // A level is unlocked if every level is playable. Otherwise, a level below Index 132
            // unlocks when it takes grid slot 0 or when its record has a positive A value. Levels
            // from 132 upward unlock by achievement count.
            bool isUnlocked = false;
            if (CritterEscape.AllLevelsArePlayable) {
                isUnlocked = true;
            }
            
            if (level.Index < 132) {
                if (xIndex == 0) {
                    isUnlocked = true;
                }
                // Records are keyed one-based (stars below read "L" + (Index + 1)), so this tests
                // the preceding level's record. For example, Index 5 unlocks when "L5", the record
                // of Index 4, has a positive A value.
                if (CritterEscape.LevelData.ContainsKey( "L" + level.Index ) && CritterEscape.LevelData[ "L" + level.Index ][ "A" ] > 0 ) {
                    isUnlocked = true;
                }
            } else {
                int achievementCount = CritterEscape.GetAchievementCount();
                // Each bonus level needs 25 more achievements than the one before: Index 132 needs
                // 25, 133 needs 50, 134 needs 75.
                if (achievementCount >= (level.Index - 131) * 25) {
                    isUnlocked = true;
                }
            }
            
            if( isUnlocked ){
                int displayIndex = level.Index+1;

                if (level.Index < 132) {
                    Sprite levelSprite = new Sprite( levelMaterial);
                    SpriteCollection.PushBack( layer, levelSprite);
                    levelSprite.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LevelSquareButton;
                    LevelUnlockedSprites.Add( xIndex, levelSprite);

                    Sprite starSprite1 = new Sprite( levelMaterial);
                    SpriteCollection.PushBack( layer, starSprite1);

                    // Star i lights when A is at least i. For example, A = 2 gives two blue stars
                    // and one dark star and adds 2 to the total.
                    if( CritterEscape.LevelData[ "L" + displayIndex ][ "A" ] >= 1 ){
                        starSprite1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue;
                        totalStarsEarned += 1;
                    }else{
                        starSprite1.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark;
                    }
                    LevelStar1Sprites.Add( xIndex, starSprite1);

                    Sprite starSprite2 = new Sprite( levelMaterial);
                    SpriteCollection.PushBack( layer, starSprite2);

                    if( CritterEscape.LevelData[ "L" + displayIndex][ "A" ] >= 2 ){
                        starSprite2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue;
                        totalStarsEarned += 1;
                    }else{
                        starSprite2.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark;
                    }
                    LevelStar2Sprites.Add( xIndex, starSprite2);

                    Sprite starSprite3 = new Sprite( levelMaterial);
                    SpriteCollection.PushBack( layer, starSprite3);

                    if( CritterEscape.LevelData[ "L" + displayIndex ][ "A" ] >= 3 ){
                        starSprite3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue;
                        totalStarsEarned += 1;
                    }else{
                        starSprite3.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark;
                    }
                    LevelStar3Sprites.Add( xIndex, starSprite3);
                } else {
                    // A bonus level gets a single icon. The red crystal appears only when its
                    // record is positive, and it is stored under the star-1 key so Redraw and
                    // GotoLevel find it by the same slot.
                    Sprite levelSprite = new Sprite( levelMaterial);
                    SpriteCollection.PushBack( layer, levelSprite);
                    levelSprite.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_BonusLevelIcons;
                    LevelUnlockedSprites.Add( xIndex, levelSprite);

                    if(CritterEscape.LevelData[ "L" + displayIndex][ "A" ] > 0)
                    {

                        Sprite redCrystalSprite = new Sprite(levelMaterial);
                        SpriteCollection.PushBack(layer, redCrystalSprite);
                        redCrystalSprite.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_MediumRedCrystal;
                        redCrystalSprite.Scale = 1.25f;
                        LevelStar1Sprites.Add( xIndex,  redCrystalSprite);
                    }
                }

                // Create Text
                TextLabel levelText = new TextLabel(layer, titleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
                // Shows the grid slot plus one, not level.Index.
                levelText.SetText("" + (xIndex+1));
                LevelTextSprites.Add( xIndex, levelText);

            }else{
                // Locked levels get only the lock sprite, with no stars or number label.
                Sprite lockedSprite = new Sprite( levelMaterial);
                SpriteCollection.PushBack( layer, lockedSprite);
                lockedSprite.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LevelLockedSquareButton;
                LevelLockedSprites.Add( xIndex, lockedSprite);
            }

        }

        ChallengeCountImg = new Sprite(levelMaterial);
        SpriteCollection.PushBack(layer, ChallengeCountImg);
        ChallengeCountImg.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar;
        
        DescriptionText = new TextLabel(layer, titleMaterial, GUIAtlas.TitleAtlas_NUMBERS_Grey);
        
        //bonus chapter shows achievements, other chapters show stars collected
       if(Chapter.Index == 5) {
              
	     	 // Counts achievements still needed to reach the next multiple of 25. For example, 30
	     	 // achievements gives 25 - 5 = 20, and 50 gives 25 - 0 = 25.
	     	 int remainingStars = 25 - (CritterEscape.GetAchievementCount() % 25);

			if(remainingStars == 0) {
				remainingStars = 25;
			}
			  

        	DescriptionText.SetText(remainingStars + "S N");

        	ChallengeCountText = new TextLabel(layer, titleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
        	ChallengeCountText.Kerning = -2;

        	// Shows the current achievement count over a fixed total.
        	ChallengeCountText.SetText( CritterEscape.GetAchievementCount() + "/" + 396);
        	
		}else{


            // Text at bottom right - show stars collected.
            ChallengeCountText = new TextLabel(layer, titleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
            ChallengeCountText.Kerning = -2;

            // The maximum is three stars per level; for example, 12 levels shows "/36".
            ChallengeCountText.SetText( totalStarsEarned + "/" + (Chapter.Levels.Count*3));
        }
        
        //red stones go here - bottom left
        redStoneText = new TextLabel(layer, titleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
        redStoneText.Kerning = -2;
        redStoneText.SetText("Stone1234");
        
        // Create Pagination Dots
        if( lastPage > 0 ){
            // The loop bound is inclusive, producing lastPage + 1 dots.
            for( int p = 0; p <= lastPage; p++ ){

                Sprite pageSprite = new Sprite( titleMaterial);
                SpriteCollection.PushBack( layer, pageSprite);
                pageSprite.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack;

                InactivePageSprites.Add( p, pageSprite);
            }
            ImgActivePage = new Sprite( titleMaterial);
            SpriteCollection.PushBack(layer, ImgActivePage);
            ImgActivePage.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight;
        }

        // Create Back Button
        ButtonBack = new Sprite(titleMaterial);
        SpriteCollection.PushBack(layer, ButtonBack);
        ButtonBack.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;

        // Create Store Button
        ButtonStore = new Sprite(titleMaterial);
        SpriteCollection.PushBack(layer, ButtonStore);
        ButtonStore.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;

        // Title Welk
       TitleWelk = new Sprite(titleMaterial);
       SpriteCollection.PushBack(layer, TitleWelk);
       TitleWelk.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WelkTitle;

        TitleTower = new Sprite(titleMaterial);
        SpriteCollection.PushBack(layer, TitleTower);
        TitleTower.TexturePosition = GUIAtlas.TitleAtlas_TEXT_TowerTitle;
        
        // Loading Sprite
        LoadingBG = new Sprite(titleMaterial);
        SpriteCollection.PushBack(layer, LoadingBG);
        LoadingBG.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
        LoadingBG.Alpha = 0;
        
        Loading = new Sprite(titleMaterial);
        SpriteCollection.PushBack(layer, Loading);
        Loading.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading;
        Loading.Alpha = 0;
        
        
        // Position Things
        lastDistance = 0;
        // Scroll and loading state is reset on every Setup, so reopening the menu starts clean.
        HoldCounter = 0;
        isLoadingLevel = false;
        LevelToLoad = 1;
        
        // Opens on the page that contains the adjusted index returned by GetAdjustedIndex. For
        // example, 27 gives floor(2.25) = 2, and TouchX becomes -2 * Screen.width so that page is
        // shown without scrolling.
        int lastPageAchieved = CritterEscape.GetAdjustedIndex();
        activePage = Mathf.Floor( lastPageAchieved / 12f );
        if( activePage < 0 ) activePage = 0;
        TouchX = activePage * -Screen.width;
        TimeStarted = Time.time;
        TouchXAccel = 0;
        Holding = false;
        
        // Lays everything out once so the first frame is already positioned.
        Redraw(Screen.width,Screen.height);
		
		return layer;
    }

// ----------------------------------------------------------------
// Title: ResetCurrentLevel
// Description: Resets the current level
// ----------------------------------------------------------------
public static void ResetCurrentLevel()
{
	// Sets CritterEscape.CurrentLevel back to zero.
	CritterEscape.CurrentLevel = 0;
}

// ----------------------------------------------------------------
// Title: Redraw
// Description: Positions and ReScales all the sprites based on the sent width and height.
// ----------------------------------------------------------------
public static void Redraw(int screenWidth, int screenHeight)
{
// Layout values are written in reference units and multiplied by the atlas aspect factors, so the
// screen scales with the display size.
float x = screenWidth;
float y = screenHeight;
float xHalf = x * 0.5f;
float yHalf = y * 0.5f;

float aspectX = GUIAtlas.AspectMod.x;
float aspectY = GUIAtlas.AspectMod.y;

float levelGridX = 4;
float levelGridY = 3;

// Background Scaling And Positioning
	Background.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
    // Both the background and the loading overlay cover the full screen; the Loading text is
    // centred.
    LoadingBG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
    Loading.ScreenPosition = new Rect(xHalf - (Loading.TexturePosition.width*GUIAtlas.AspectMod.x)*0.5f , yHalf - (Loading.TexturePosition.height*GUIAtlas.AspectMod.y)*0.5f , Loading.TexturePosition.width*GUIAtlas.AspectMod.x, Loading.TexturePosition.height*GUIAtlas.AspectMod.y);
    // Centred horizontally, 165 scaled units above the screen centre.
    Name.ScreenPosition = new Rect(xHalf - (Name.TexturePosition.width*GUIAtlas.AspectMod.x)*0.5f, yHalf - 165 * GUIAtlas.AspectY - (Name.TexturePosition.height*GUIAtlas.AspectMod.y)*0.5f, Name.TexturePosition.width*GUIAtlas.AspectMod.x, Name.TexturePosition.height*GUIAtlas.AspectMod.y);
    // The icon is centred 30 scaled units in from the bottom-right corner.
    ChallengeCountImg.ScreenPosition = new Rect((x-(30*GUIAtlas.AspectMod.x)) - ChallengeCountImg.TexturePosition.width*GUIAtlas.AspectMod.x*0.5f, (y-(30*GUIAtlas.AspectMod.y)) - ChallengeCountImg.TexturePosition.height*GUIAtlas.AspectMod.y*0.5f, ChallengeCountImg.TexturePosition.width*GUIAtlas.AspectMod.x, ChallengeCountImg.TexturePosition.height*GUIAtlas.AspectMod.y);

	//count text sits left of the count image
	ChallengeCountText.SetPosition(new Rect((ChallengeCountImg.ScreenPosition.x - (ChallengeCountText.TotalWidth + 10f)*GUIAtlas.AspectMod.x), (y-(26*GUIAtlas.AspectMod.y)) - ChallengeCountText.TotalHeight*GUIAtlas.AspectMod.y*0.5f, 0, 0));
	
	// Drawn at x = 0, using the count icon's height to line up with it vertically.
	redStoneText.SetPosition(new Rect(0, (y-(30*GUIAtlas.AspectMod.y)) - ChallengeCountImg.TexturePosition.height*GUIAtlas.AspectMod.y*0.5f, 0, 0));
	
	if(Chapter.Index == 5) {
	    // Centred horizontally, 65 scaled units above the bottom edge.
	    DescriptionText.SetPosition(new Rect(xHalf - ((DescriptionText.TotalWidth - 10f) * 0.5f) * GUIAtlas.AspectMod.x, y-(65 * GUIAtlas.AspectY) - DescriptionText.TotalHeight*GUIAtlas.AspectMod.y*0.5f, 0, 0));
	}
// The back button is centred 65 units from the left edge, at the top of the screen.
ButtonBack.ScreenPosition = new Rect(((65-ButtonBack.TexturePosition.width*0.5f)*aspectX), 0.5f, ButtonBack.TexturePosition.width*aspectX, ButtonBack.TexturePosition.height*aspectY);
    // The store button is right-aligned and sized from the back button's texture.
    ButtonStore.ScreenPosition = new Rect(x - (ButtonBack.TexturePosition.width*aspectX), 0.5f, ButtonBack.TexturePosition.width*aspectX, ButtonBack.TexturePosition.height*aspectY);
    // The two title halves sit on either side of the centre, with a 20-unit gap between them.
    TitleWelk.ScreenPosition = new Rect(xHalf - ((TitleWelk.TexturePosition.width+20f)*aspectX), 15f*aspectY, TitleWelk.TexturePosition.width*aspectX, TitleWelk.TexturePosition.height*aspectY);
    TitleTower.ScreenPosition = new Rect((xHalf + 20f*aspectX), 15f*aspectY, TitleTower.TexturePosition.width*aspectX, TitleTower.TexturePosition.height*aspectY);

    //position each level button on its page grid
    foreach( LevelData level in Chapter.Levels ){
        Vector2 pos = new Vector2();
        int xIndex = CritterEscape.GetAdjustedIndex(level.Index + 1);
        
        float levelIndex = xIndex;
        // The x position is computed in reference units: the page offset floor(i / 12) screens,
        // then half a screen, then column (i % 4) * 141, minus 53 and 1.5 * 141 to centre four
        // columns. For example, i = 13 lands on page 1, column 1.
        pos.x = ((( Mathf.Floor( levelIndex / (levelGridX*levelGridY) ) * x )/aspectX) + x/aspectX *0.5f) + ((levelIndex % levelGridX) *141) - 53 - (levelGridX-1)*0.5f*141;
        // Row = (index % 12) / 4, rounded down, and rows are 112 apart, centred on the screen with
        // a downward offset of 50.
        pos.y = (y/aspectY*0.5f)+50 + (Mathf.Floor( levelIndex % (levelGridX*levelGridY) / levelGridX ) - (levelGridY*0.5f) ) * 112;


        if( LevelUnlockedSprites.ContainsKey(xIndex) ){
            // Positions are scaled by aspect, and then TouchX, which is in pixels, is added so the
            // whole grid slides together.
            LevelUnlockedSprites[xIndex].ScreenPosition = new Rect( TouchX + pos.x * aspectX, pos.y * aspectY, 106*aspectX, 105*aspectY );
        }
        if( LevelLockedSprites.ContainsKey(xIndex) ){
            LevelLockedSprites[xIndex].ScreenPosition = new Rect( TouchX + pos.x * aspectX, pos.y * aspectY, 106*aspectX, 105*aspectY);
        }
        // Regular levels show three stars 61 units below the button top, spaced 22 units apart.
        // Bonus levels show the crystal lower down, at 97, and their number at 33 instead of 10.
        if (level.Index < 132) {
            if( LevelStar1Sprites.ContainsKey(xIndex) ){
                LevelStar1Sprites[xIndex].ScreenPosition = new Rect( TouchX + (pos.x + 29 - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width*0.5f)*aspectX, (pos.y + 61)*aspectY, 21*aspectX, 20*aspectY);
            }
            if( LevelStar2Sprites.ContainsKey(xIndex) ){
                LevelStar2Sprites[xIndex].ScreenPosition = new Rect( TouchX + (pos.x + 51 - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width*0.5f)*aspectX, (pos.y + 61)*aspectY, 21*aspectX, 20*aspectY);
            }
            if( LevelStar3Sprites.ContainsKey(xIndex) ){
                LevelStar3Sprites[xIndex].ScreenPosition = new Rect( TouchX + (pos.x + 73 - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width*0.5f)*aspectX, (pos.y + 61)*aspectY, 21*aspectX, 20*aspectY);
            }
            if( LevelTextSprites.ContainsKey(xIndex) ){
                // The number is centred on the button, about 52 units from its left edge.
                LevelTextSprites[xIndex].SetPosition( new Rect( TouchX + (pos.x + 48 - LevelTextSprites[xIndex].TotalWidth*0.5f + 4)*aspectX, (pos.y + 10)*aspectY, 0, 0 ) );
            }
        } else {
            if( LevelStar1Sprites.ContainsKey(xIndex) ){
                LevelStar1Sprites[xIndex].ScreenPosition = new Rect( TouchX + (pos.x + 55 - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width*0.5f)*aspectX, (pos.y + 97 - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.height*0.5f)*aspectY, GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width*aspectX, GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.height*aspectY);
            }
            if( LevelTextSprites.ContainsKey(xIndex) ){
                LevelTextSprites[xIndex].SetPosition( new Rect( TouchX + (pos.x + 48 - LevelTextSprites[xIndex].TotalWidth*0.5f + 4)*aspectX, (pos.y + 33)*aspectY, 0, 0 ) );
            }
        }

    }

    if( lastPage > 0 ){
		
		// Chapter index 5 shows no page dots.
		if(CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter].Index != 5) {
			
            for( int p = 0; p <= lastPage; p++ ){
                // Dot p sits at xHalf + (lastPage / 2 - p) * 40, so dot 0 is the rightmost. The
                // light dot sits at xHalf - (lastPage / 2 - activePage) * 40. For example, with
                // lastPage 2 the dots are at +40, 0 and -40, and page 0's light dot is at -40.
                InactivePageSprites[ p ].ScreenPosition = new Rect( xHalf - (p-lastPage*0.5f)*40*aspectX - 12*aspectX, yHalf + (220*GUIAtlas.AspectY), 24*aspectX, 24*aspectY );
            }
            ImgActivePage.ScreenPosition = new Rect(xHalf - (lastPage*0.5f-activePage)*40*aspectX - 12*aspectX, yHalf + (220*GUIAtlas.AspectY), 24*aspectX, 26*aspectY);
        }

        if( activePage > 0 ){
            // The left arrow is shown only when there is an earlier page, and the right arrow only
            // when there is a later one.
            ArrowLeft.ScreenPosition = new Rect(40*aspectX, yHalf + 25 * GUIAtlas.AspectY, ArrowLeft.TexturePosition.width*aspectX, ArrowLeft.TexturePosition.height*aspectY);
        }else{
            ArrowLeft.ScreenPosition = new Rect(0*aspectX, 0*aspectY, 0, 0);
        }
        if( activePage < lastPage ){
            ArrowRight.ScreenPosition = new Rect(x-(80*aspectX), yHalf + 25 * GUIAtlas.AspectY, ArrowRight.TexturePosition.width*aspectX, ArrowRight.TexturePosition.height*aspectY);
        }else{
            ArrowRight.ScreenPosition = new Rect(0*aspectX, 0*aspectY, 0, 0);
        }

    }


}
// ----------------------------------------------------------------
// Title: Close
// Description: Called when closing the level select menu.
// ----------------------------------------------------------------
public static void Close()
{
    // Reports how many seconds were spent on this screen since Setup.
    CritterEscape.TrackEvent("Time Logged In Level Select", Time.time - TimeStarted,true);
}
// ----------------------------------------------------------------
// Title: Awake
// Description: Starts the update loop.
// ----------------------------------------------------------------

void Awake()
{
	// Starts the per-frame loop. Setup must already have run, because Redraw and DoClick use the
	// sprites it creates.
	StartCoroutine(CoroutineUpdate());
}

void Start()
{
    // Starts the endless pulse of the page arrows.
    StartCoroutine(ArrowBounceLoop());
}

IEnumerator CoroutineUpdate()
{
    while( true ) {
        // Waits for the end of every frame. While isLoadingLevel is set, it calls LoadLevel on
        // each pass and skips input handling.
        yield return new WaitForEndOfFrame();
        if( isLoadingLevel ){
            CritterEscape.LoadLevel( LevelToLoad );
        }else{
            DoUpdate();
        }
    }
}
void DoUpdate()
{
    // Escape returns to the chapter select menu before any input is processed.
    if( Input.GetKeyDown(KeyCode.Escape) ){
        CritterEscape.DisplayMenu("ChapterSelect");
        return;
    }
    // The Menu key ends the frame's update early.
    if( Input.GetKeyDown(KeyCode.Menu)) {
        return;
    }
    
    float width = Screen.width;
    float scrollDelta = 0;
    
    
    if( scrollDelta != 0 ) {
        TouchX -= scrollDelta;
        
        if( TouchX > width * 0.48f ){
            TouchX = width * 0.48f;
        }
        if( TouchX < (lastPage + 1 - 0.52f) * width * -1 ){
            TouchX = (lastPage + 1 - 0.52f) * width * -1;
        }
        if( scrollDelta > 0 ) {
            TouchXAccel = 1;
        }else if( scrollDelta < 0 ) {
            TouchXAccel = -1;
        }
        Holding = true;
    }else{
        Holding = false;

        // Samples the button state, lets DoClick compare it with the previous frame, then saves it
        // for the next frame.
        mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
        DoClick();
        mouseDownLastFrame = mouseDownThisFrame;
    }
    
    
    // Tween To Snap Position
    float distance = -TouchX % width;

    // If left of snap and finger is moving right - continue to the right side.
    if( distance > width * 0.2f && TouchXAccel > 0  && TouchX > lastPage*-width ){
        // With width 1000 and TouchX -300, distance is 300, which normally eases back to page 0.
        // If the last drag moved the finger left and the view is not on the last page, distance
        // becomes -700, which carries TouchX on to -1000, page 1.
        distance = (width-distance) * -1;
    }
    // If right of snap and finger is moving left - continue to the left side.
    if( distance > width * 0.8f && TouchXAccel < 0 ){
        // With width 1000 and TouchX -850, distance is 850. After a rightward drag this becomes
        // -150, which settles on -1000 instead of easing back to 0.
        distance = (width-distance) * -1;
    }
    
    // Rounds to the nearest page; for example, TouchX -1400 at width 1000 gives page 1.
    activePage = Mathf.Round(Mathf.Abs(TouchX) / width);

    if( !Holding && !Shifting ){
        // Eases by five times the remaining distance per second, then snaps exactly onto the page
        // once it is within one pixel.
        TouchX += distance * Time.deltaTime * 5;

        //snap to page if < 1
        if( Mathf.Abs(distance) < 1){
            TouchX = Mathf.Round( TouchX / width ) * width;
        }
    }
    if(Holding || distance != lastDistance ){
        // The screen is redrawn only while dragging or while the snap is still moving.
        Redraw(Screen.width, Screen.height);
    }
    lastDistance = distance;
}

public void DoClick()
{
        float inputX = Input.mousePosition.x;
        // Input.mousePosition measures y up from the bottom, so it is flipped here to match the
        // sprite rects.
        float inputY = (Screen.height - Input.mousePosition.y);
    if (!mouseDownLastFrame && mouseDownThisFrame)
    {
        // On the press edge, both the start point and the previous-frame point are recorded.
        mouseHold = new Vector2(inputX, inputY);
        mouseDown = new Vector2( inputX, inputY );
    }
    if (mouseDownLastFrame && !mouseDownThisFrame)
    {
        // On the release edge, a button fires only if both the press point and the release point
        // fall inside its rect.
        mouseUp = new Vector2( inputX, inputY);
       
            if( !isLoadingLevel && !isTapped ) {
            // Find Which Button Was Pressed
            if((inputX == mouseHold.x) || (HoldCounter < 1)) {
                foreach( LevelData level in Chapter.Levels ){ 
                    int xIndex = CritterEscape.GetAdjustedIndex(level.Index+1);
                    if( LevelUnlockedSprites.ContainsKey(xIndex) ){
                        if( LevelUnlockedSprites[ xIndex ].ScreenPosition.Contains( mouseDown ) ){
                            if( LevelUnlockedSprites[ xIndex ].ScreenPosition.Contains( mouseUp ) ){
                                Debug.Log("level.Index: "+level.Index);
                                lIndex = level.Index;
                                aIndex = xIndex;
                                // Started by name so GotoLevel runs on this component and can read
                                // lIndex and aIndex.
                                StartCoroutine("GotoLevel");
                            }
                        }
                    }
                }
            }
            }
            
            // Back Button
            if( ButtonBack.ScreenPosition.Contains( mouseDown ) ){
                // The back, store and arrow buttons are checked even while a level is loading or
                // has been tapped.
                if( ButtonBack.ScreenPosition.Contains( mouseUp ) ){
                    StartCoroutine("BackHit");
                }
            }
            // Store Button
            if( ButtonStore.ScreenPosition.Contains( mouseDown ) ){
                if( ButtonStore.ScreenPosition.Contains( mouseUp ) ){
                    StartCoroutine("StoreHit");
                }
            }
    
            // Left Button
            if( ArrowLeft.ScreenPosition.Contains( mouseDown ) ){
                if( ArrowLeft.ScreenPosition.Contains( mouseUp ) ){
                    StartCoroutine("LeftHit");
                }
            }
            
            // Right Button
            if( ArrowRight.ScreenPosition.Contains( mouseDown ) ){
                if( ArrowRight.ScreenPosition.Contains( mouseUp ) ){
                    StartCoroutine("RightHit");
                }
            }
    }
   
    
    // Holding - Drag Left/Right
    if( mouseDownLastFrame && mouseDownThisFrame && !Shifting){

        // Once the press has lasted 0.05 s, TouchX follows the pointer's horizontal movement since
        // the last frame. It is clamped between 0.48 of a screen past the first page and 0.48 past
        // the last; for example, with lastPage 2 and width 1000 the range is -2480 to 480.
        if( HoldCounter > 0.05f){
            float width = Screen.width;
            float scrollDelta = mouseHold.x - inputX;
            TouchX -= scrollDelta;
            
            if( TouchX > width * 0.48f ){
                TouchX = width * 0.48f;
            }
            if( TouchX < (lastPage + 1 - 0.52f) * width * -1 ){
                TouchX = (lastPage + 1 - 0.52f) * width * -1;
            }
            // When the finger moves left, scrollDelta is positive and the direction is set to 1.
            if( scrollDelta > 0 ) {
                TouchXAccel = 1;
            }else if( scrollDelta < 0 ) {
                TouchXAccel = -1;
            }
            Holding = true;
        }
        
        HoldCounter += Time.deltaTime;
    }else{
        HoldCounter = 0;
        Holding = false;
    }
    
    // Updated on every call, so the next frame's delta covers one frame only.
    mouseHold = new Vector2(inputX, inputY);
}
IEnumerator LeftHit()
{

    Debug.Log("Shifting Left");
    // Moves TouchX right at a starting speed of 800 px/s that grows 5% per frame, until 0.95 of a
    // screen has been covered. DoUpdate's snap easing then settles the view on the page.
    Shifting = true;

    float Total = 0;
    float spd = 800;
    float shiftDistance = Screen.width*0.95f;

    while( Shifting ){
        spd *= 1.05f;
        float amt = Time.deltaTime * spd;
        TouchX += amt;
        Total += amt;
        if( Total > shiftDistance ){
            Shifting = false;
        }
        yield return null;
    }

    Debug.Log("Shift Left Complete");
    
}
IEnumerator RightHit()
{

    Debug.Log("Shifting Right");
    // Same acceleration as LeftHit, but moves left for a full screen width.
    Shifting = true;

    float Total = 0;
    float spd = 800;
    float shiftDistance = Screen.width;

    while( Shifting ){
        spd *= 1.05f;
        float amt = Time.deltaTime * spd;
        TouchX -= amt;
        Total += amt;
        if( Total > shiftDistance ){
            Shifting = false;
        }
        yield return null;
    }
    Debug.Log("Shift Right Complete");
    
}
IEnumerator BackHit()
{
    // Pulses the button and plays a click, then waits 0.4 s before switching to the chapter select
    // menu.
    SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f);
    CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
    yield return new WaitForSeconds( 0.4f);
    
    CritterEscape.DisplayMenu("ChapterSelect");
}
IEnumerator StoreHit()
{
    SelrolinGUIInterpolation.InterpolateGUI(ButtonStore, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f);
    CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
    yield return new WaitForSeconds( 0.4f);

    Debug.Log("Store");
    // The flag is set before the switch so the store can return to this menu.
    StoreMenu.ReturnToLevelSelectMenu = true;
    CritterEscape.DisplayMenu("StoreMenu");
}

IEnumerator GotoLevel()
{
    // Pulses every sprite stored for the tapped slot, plays a click, and after 0.4 s shows the
    // loading overlay and flags the load that CoroutineUpdate then performs.
    isTapped = true;
    if( LevelUnlockedSprites.ContainsKey(aIndex) ){
        SelrolinGUIInterpolation.InterpolateGUI(LevelUnlockedSprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f); }
    if( LevelLockedSprites.ContainsKey(aIndex) ){
        SelrolinGUIInterpolation.InterpolateGUI(LevelLockedSprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f); }
    // The star-1 pulse uses the Index threshold that Setup and Redraw use for bonus levels.
    if( lIndex < 132 && LevelStar1Sprites.ContainsKey(aIndex) ){
        SelrolinGUIInterpolation.InterpolateGUI(LevelStar1Sprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f); }
    if( LevelStar2Sprites.ContainsKey(aIndex) ){
        SelrolinGUIInterpolation.InterpolateGUI(LevelStar2Sprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f); }
    if( LevelStar3Sprites.ContainsKey(aIndex) ){
        SelrolinGUIInterpolation.InterpolateGUI(LevelStar3Sprites[aIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2.0f); }
    
    CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
    yield return new WaitForSeconds( 0.4f);
    
    LoadingBG.Alpha = 0.85f;
    Loading.Alpha = 1;
    isLoadingLevel = true;
    // Converts the zero-based Index to the one-based number LoadLevel expects.
    LevelToLoad = lIndex+1;
    
}
    
	/// <summary>
	/// Pulses the right arrow and then the left arrow, half a second apart, forever.
	/// </summary>
	IEnumerator ArrowBounceLoop() {
		while( true){
			yield return new WaitForSeconds(0.5f);
			SelrolinGUIInterpolation.InterpolateGUI(ArrowRight, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1,0,0), new Vector3(1,0,0), 1.0f);
			yield return new WaitForSeconds(0.5f);
			SelrolinGUIInterpolation.InterpolateGUI(ArrowLeft, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1,0,0), new Vector3(1,0,0), 1.0f);
		}
	}
}
