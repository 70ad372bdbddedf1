/*
 * Plays a short timed pan-and-zoom over one strip of a comic sheet, then shows a chapter title
 * card and loads the next level. The static Setup builds every sprite on a new SpriteCollection
 * layer and stores it in a static field, choosing the image strip and title from
 * CritterEscape.MotionComicId. The instance methods read those same sprites, so Setup must have
 * run before the component's Awake. Once started, a coroutine calls DoUpdate at the end of every
 * frame; DoUpdate tracks taps and advances the comic's cue timeline through HandleIntroAnimations.
 * Finishing by timeline, Escape or a double tap goes through ComicCompleted, which fades in the
 * title card and 1.5 seconds later sets the flag that makes DoUpdate load the level.
 */
using UnityEngine;
using System.Collections;

public class MotionComic : MonoBehaviour
{
	/// <summary>
	/// Extra vertical factor applied to every placement of the comic image's height. For example, a
	/// 342-pixel strip becomes 342 * 1.12 = 383.04 units before the aspect factor.
	/// </summary>
	protected const float ImageHeightStretch = 1.12f;
	
	/// <summary>
	/// Sprites are static so that the static Setup and Redraw can create and place them and the
	/// component instance can later fade them. Each call to Setup replaces them with new sprites on
	/// a new layer.
	/// </summary>
	public static Sprite TopBar;
	public static Sprite BottomBar;
	public static Sprite Text;
	public static Sprite LoadingText;
	public static Sprite LoadingTextNE;
	public static Sprite Image = null;
	public static bool FadeOut = false;
	public static float WaitTimer = 0f;
	public static Sprite Loading;
	public static Sprite LoadingBG;
	/// <summary>
	/// Cursor positions at press and release, in top-left-origin coordinates (see DoClick).
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	/// <summary>
	/// Button state for the previous and the current frame; comparing the two detects press and
	/// release edges.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	/// <summary>
	/// Real time at which the comic timeline began. The value 0 means not started yet, and
	/// HandleIntroAnimations fills it in on its first call while the comic is playing.
	/// </summary>
	protected float startTime = 0;
	/// <summary>
	/// One-shot flags for timeline cues. The animation methods run every frame, and each cue sets
	/// its flag so its interpolations start only once per instance. Which flags a method uses
	/// differs from comic to comic.
	/// </summary>
	protected bool cue1 = false;
	protected bool cue2 = false;
	protected bool cue3 = false;
	protected bool cue4 = false;
	protected bool cue5 = false;
	protected bool cue6 = false;
	protected bool cue7 = false;
	/// <summary>
	/// Static, so its value carries over between instances. It is true while the comic timeline
	/// runs, and false before the start and from the moment ShowTitle begins.
	/// </summary>
	public static bool ComicIsPlaying = false;
	/// <summary>
	/// True during the one second after a first tap, while the skip hint shows; a release inside
	/// that window finishes the comic.
	/// </summary>
	protected bool Tapped = false;
	/// <summary>
	/// Set by ShowTitle after the title card has shown. From then on DoUpdate requests the level
	/// load instead of handling input.
	/// </summary>
	protected bool isLoadingLevel = false;
	/// <summary>
	/// Guards ComicCompleted so that the title card and the level load are started only once.
	/// </summary>
	protected bool ComicHasCompleted = false;
	
	/// <summary>
	/// Creates all comic sprites on a fresh layer and returns that layer's id. The image material
	/// and strip come from MotionComicId, and the text atlases come from the current language. A
	/// PlayerPrefs flag is also written for the chosen comic. The black bars are visible at once,
	/// while the text and loading sprites start at alpha 0.
	/// </summary>
	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();
		
		Material TitleAtlas = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage) as Material;
		Material LoadingTextAtlas = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mLoadingTextAtlas_" + CritterEscape.CurrentLanguage) as Material;
		Material ComicImage;
		Rect ComicRect = new Rect(0, 0, 0, 0);
		
		// Each material holds three strips stacked vertically, with y ranges of about 0–342,
		// 342–683 and 683–1024. Ids 1–3 use mComic1, 4–6 mComic2, 7–9 mComic3 and 10–12 mComic4.
		// Any other id falls back to the first strip of mComic1, and each case writes its own
		// PlayerPrefs key to 1.
		switch (CritterEscape.MotionComicId)
		{
		case 1:
			ComicImage = Resources.Load("MotionComics/mComic1") as Material;
			ComicRect = new Rect(0, 0, 1024, 342);
			PreviewLabs.PlayerPrefs.SetInt("MC3", 1);
			break;
		case 2:
			ComicImage = Resources.Load("MotionComics/mComic1") as Material;
			ComicRect = new Rect(0, 342, 1024, 341);
			PreviewLabs.PlayerPrefs.SetInt("MC3", 1);
			break;
		case 3:
			ComicImage = Resources.Load("MotionComics/mComic1") as Material;
			ComicRect = new Rect(0, 683, 1024, 341);
			PreviewLabs.PlayerPrefs.SetInt("MC3", 1);
			break;
		case 4:
			ComicImage = Resources.Load("MotionComics/mComic2") as Material;
			ComicRect = new Rect(0, 0, 1024, 342);
			PreviewLabs.PlayerPrefs.SetInt("MC2", 1);
			break;
		case 5:
			ComicImage = Resources.Load("MotionComics/mComic2") as Material;
			ComicRect = new Rect(0, 343, 1024, 338);
			PreviewLabs.PlayerPrefs.SetInt("MC5", 1);
			break;
		case 6:
			ComicImage = Resources.Load("MotionComics/mComic2") as Material;
			ComicRect = new Rect(0, 683, 1024, 341);
			PreviewLabs.PlayerPrefs.SetInt("MC4", 1);
			break;
		case 7:
			ComicImage = Resources.Load("MotionComics/mComic3") as Material;
			ComicRect = new Rect(0, 0, 1024, 342);
			PreviewLabs.PlayerPrefs.SetInt("MC6", 1);
			break;
		case 8:
			ComicImage = Resources.Load("MotionComics/mComic3") as Material;
			ComicRect = new Rect(0, 343, 1024, 338);
			PreviewLabs.PlayerPrefs.SetInt("MC7", 1);
			break;
		case 9:
			ComicImage = Resources.Load("MotionComics/mComic3") as Material;
			ComicRect = new Rect(0, 683, 1024, 341);
			PreviewLabs.PlayerPrefs.SetInt("MC8", 1);
			break;
		case 10:
			ComicImage = Resources.Load("MotionComics/mComic4") as Material;
			ComicRect = new Rect(0, 0, 1024, 342);
			PreviewLabs.PlayerPrefs.SetInt("MC9", 1);
			break;
		case 11:
			ComicImage = Resources.Load("MotionComics/mComic4") as Material;
			ComicRect = new Rect(0, 343, 1024, 338);
			PreviewLabs.PlayerPrefs.SetInt("MC10", 1);
			break;
		case 12:
			ComicImage = Resources.Load("MotionComics/mComic4") as Material;
			ComicRect = new Rect(0, 683, 1024, 341);
			PreviewLabs.PlayerPrefs.SetInt("MC11", 1);
			break;
		default:
			ComicImage = Resources.Load("MotionComics/mComic1") as Material;
			ComicRect = new Rect(0, 0, 1024, 342);
			PreviewLabs.PlayerPrefs.SetInt("MC3", 1);
			break;
		}
		
		// Ratio of the actual screen to the base resolution. It is used only for the starting
		// positions of comics 2 and 3 below, because these variables are reassigned to AspectMod
		// afterwards.
		float screenWidthMod = (Screen.width / CritterEscape.BaseResolution.x);
		float screenHeightMod = (Screen.height / CritterEscape.BaseResolution.y);
		
		// Default placement at the origin with an aspect-corrected size; the animation methods
		// replace it on their first cue.
		Image = new Sprite(ComicImage);
		SpriteCollection.PushBack(layer, Image);
		Image.TexturePosition = ComicRect;
		Image.ScreenPosition = new Rect(0, 0, (Image.TexturePosition.width * GUIAtlas.AspectMod.x), (Image.TexturePosition.height * ImageHeightStretch * GUIAtlas.AspectMod.y));
		
		// Comics 2 and 3 continue straight from the panel before them, so their image starts
		// visible at scale 2, the scale where comic 1's zoom ends. When the screen matches the
		// base resolution, comic 2 starts at x = -225 * 2 = -450, y = 150. Every other id starts
		// at alpha 0 so that its first cue can fade it in.
		if (CritterEscape.MotionComicId == 2)
		{
			Image.Scale = 2;
			Image.ScreenPosition = new Rect(-225 * 2 * screenWidthMod, 150 * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
		}
		else if (CritterEscape.MotionComicId == 3)
		{
			Image.Scale = 2;
			Image.ScreenPosition = new Rect(-275 * 2 * screenWidthMod, 150 * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
		}
		else
		{
			Image.Alpha = 0;
		}
		
		// From here on the overlays use GUIAtlas.AspectMod, like Redraw and every animation method
		// except IntroAnimation_1.
		screenWidthMod = GUIAtlas.AspectMod.x;
		screenHeightMod = GUIAtlas.AspectMod.y;
		
		TopBar = new Sprite(TitleAtlas);
		SpriteCollection.PushBack(layer, TopBar);
		TopBar.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		// Black bars at the top and bottom edges. The top bar is 80 units tall; the bottom bar is
		// 120 units tall but starts 80 units above the bottom, so 40 units of it extend past the
		// screen edge.
		TopBar.ScreenPosition = new Rect(0, 0, Screen.width, 80 * GUIAtlas.AspectMod.y);
		
		BottomBar = new Sprite(TitleAtlas);
		SpriteCollection.PushBack(layer, BottomBar);
		BottomBar.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		BottomBar.ScreenPosition = new Rect(0, Screen.height - 80 * GUIAtlas.AspectMod.y, Screen.width, 120 * GUIAtlas.AspectMod.y);
		
		Text = new Sprite(LoadingTextAtlas);
		SpriteCollection.PushBack(layer, Text);
		// Skip hint, centred horizontally 20 units above the bottom; ResetTap fades it in after a
		// first tap. For a 1024-wide screen, a 300-wide texture and a factor of 1, x = 512 - 150 =
		// 362.
		Text.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyTapAgainToSkip);
		Text.ScreenPosition = new Rect((Screen.width * 0.5f) - (Text.TexturePosition.width * 0.5f) * screenWidthMod, Screen.height - (Text.TexturePosition.height + 20) * screenHeightMod, (Text.TexturePosition.width) * screenWidthMod, (Text.TexturePosition.height) * screenHeightMod);
		Text.Alpha = 0;
		
		// Dark backdrop and loading graphic; their screen rects are set by the Redraw call at the
		// end of Setup.
		LoadingBG = new Sprite(TitleAtlas);
		SpriteCollection.PushBack(layer, LoadingBG);
		LoadingBG.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		LoadingBG.Alpha = 0;
		
		Loading = new Sprite(TitleAtlas);
		SpriteCollection.PushBack(layer, Loading);
		Loading.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading);
		Loading.Alpha = 0;
		
		LoadingTextNE = new Sprite(LoadingTextAtlas);
		SpriteCollection.PushBack(layer, LoadingTextNE);
		// Comic 4 has no secondary heading. The empty rect gives this sprite zero size, so only
		// the chapter title shows.
		if (CritterEscape.MotionComicId != 4)
		{
			LoadingTextNE.TexturePosition = new Rect(GUIAtlas.LoadingTextAtlas_TEXT_GreyNowEntering);
		}
		else
		{
			LoadingTextNE.TexturePosition = new Rect(0, 0, 0, 0);
		}
		// Centred horizontally and raised 90 units above the vertical centre, where the chapter
		// title sits.
		LoadingTextNE.ScreenPosition = new Rect((Screen.width * 0.5f) - (LoadingTextNE.TexturePosition.width * 0.5f) * screenWidthMod, (Screen.height * 0.5f) - (LoadingTextNE.TexturePosition.height * 0.5f + 90) * screenHeightMod, (LoadingTextNE.TexturePosition.width) * screenWidthMod, (LoadingTextNE.TexturePosition.height) * screenHeightMod);
		LoadingTextNE.Alpha = 0;
		
		LoadingText = new Sprite(LoadingTextAtlas);
		SpriteCollection.PushBack(layer, LoadingText);
		// Chapter title for this comic, centred on screen. An unknown id gets an empty rect and
		// draws nothing.
		LoadingText.TexturePosition = new Rect(GetRectForComicId(CritterEscape.MotionComicId));
		LoadingText.ScreenPosition = new Rect((Screen.width * 0.5f) - (LoadingText.TexturePosition.width * 0.5f) * screenWidthMod, (Screen.height * 0.5f) - (LoadingText.TexturePosition.height * 0.5f) * screenHeightMod, (LoadingText.TexturePosition.width) * screenWidthMod, (LoadingText.TexturePosition.height) * screenHeightMod);
		LoadingText.Alpha = 0;
		
		// LoadingBG and Loading must already exist here, because Redraw reads both of them.
		Redraw(Screen.width, Screen.height);
		
		return layer;
	}
	
	/// <summary>
	/// Maps a comic id to its title rect in the loading-text atlas. Ids 1–3 share one title because
	/// those comics play as a single chained sequence. Ids outside 1–12 return an empty rect.
	/// </summary>
	public static Rect GetRectForComicId(int id)
	{
		switch (id)
		{
		case 1:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueTheWard;
		case 2:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueTheWard;
		case 3:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueTheWard;
		case 4:
			return GUIAtlas.LoadingTextAtlas_TEXT_BluePrologue;
		case 5:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueMuckScience;
		case 6:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueOozeProcessing;
		case 7:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueDetentionCenter;
		case 8:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueLogistics;
		case 9:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueLaunchZone;
		case 10:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueGuardQuarters;
		case 11:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueTechnicalSecurity;
		case 12:
			return GUIAtlas.LoadingTextAtlas_TEXT_BlueWelkHQ;
		default:
			return new Rect(0, 0, 0, 0);
		}
	}
	
	/// <summary>
	/// Lays out the full-screen backdrop and the centred loading graphic for the given screen size.
	/// It reads the static sprites, so Setup must have created them first. Example: on an 800x600
	/// screen with factors of 1 and a 200x50 graphic, Loading is placed at (300, 275).
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float centerX = screenWidth * 0.5f;
		float centerY = screenHeight * 0.5f;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		
		LoadingBG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
		
		Loading.ScreenPosition = new Rect(centerX - (Loading.TexturePosition.width * screenWidthMod * 0.5f), centerY - (Loading.TexturePosition.height * screenHeightMod * 0.5f), (Loading.TexturePosition.width * screenWidthMod), (Loading.TexturePosition.height * screenHeightMod));
	}
	
	public static void Close()
	{
	}
	
	/// <summary>
	/// Zeroes the timer, then runs the timeline once in case ComicIsPlaying is still true from an
	/// earlier instance. After that it starts the per-frame loop and, by name, the coroutine that
	/// starts the comic after one frame.
	/// </summary>
	void Awake()
	{
		startTime = 0;
		
		HandleIntroAnimations();
		
		StartCoroutine(CoroutineUpdate());
		StartCoroutine("SkipTitle");
	}
	
	/// <summary>
	/// Runs DoUpdate after rendering on every frame for the life of the component, so input and
	/// cues are each handled once per frame.
	/// </summary>
	IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			DoUpdate();
		}
	}
	
	/// <summary>
	/// Per-frame step for input and state. Escape (the Android back button maps to it in Unity)
	/// finishes the comic, and the Menu key skips this frame's handling. Once isLoadingLevel is
	/// set, each frame requests the next level. Comic 4 loads the prologue scene by name; the
	/// others go through CritterEscape.LoadLevel.
	/// </summary>
	void DoUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ComicCompleted();
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.Menu))
		{
			return;
		}
		
		if(isLoadingLevel)
		{
			if (CritterEscape.MotionComicId == 4)
			{
				Application.LoadLevel("Level" + CritterEscape.PrologueLevelId);
			}
			else
			{
				CritterEscape.LoadLevel(CritterEscape.CurrentLevel);
			}
		}
		else
		{
			// The current state must be read before DoClick and saved afterwards, because DoClick
			// compares it with the previous frame's state to find presses and releases.
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
			
			// Advances the timeline; this does nothing until ComicIsPlaying is true.
			HandleIntroAnimations();
		}
	}
	
	/// <summary>
	/// Acts on button releases only. Y is flipped because Input.mousePosition counts from the
	/// bottom, while the sprites count from the top. While the comic plays, a first release shows
	/// the skip hint for one second and a second release within that window finishes the comic.
	/// While it is not playing, a release starts it and hides the title overlays.
	/// </summary>
	public void DoClick()
	{
		float x = Input.mousePosition.x;
		float y = Screen.height - Input.mousePosition.y;
		
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(x, y);
		}
		
		if(mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(x, y);
			
			if(ComicIsPlaying)
			{
				if(!ComicHasCompleted)
				{
					if(Tapped)
					{
						ComicCompleted();
					}
					else
					{
						StartCoroutine("ResetTap");
					}
				}
			}
			else
			{
				ComicIsPlaying = true;
				LoadingBG.Alpha = 0;
				LoadingText.Alpha = 0;
				LoadingTextNE.Alpha = 0;
			}
		}
	}
	
	/// <summary>
	/// Waits one frame, then starts the comic without waiting for a tap and hides the title
	/// overlays, which Setup left at alpha 0.
	/// </summary>
	IEnumerator SkipTitle()
	{
		yield return null;
		if(!ComicIsPlaying)
		{
			ComicIsPlaying = true;
			LoadingBG.Alpha = 0;
			LoadingText.Alpha = 0;
			LoadingTextNE.Alpha = 0;
		}
	}
	
	/// <summary>
	/// Fades the skip hint to 0.7 over 0.3 seconds and opens the one-second window in which another
	/// tap skips. WaitForSeconds follows Time.timeScale, unlike the cue timeline.
	/// </summary>
	IEnumerator ResetTap()
	{
		SelrolinGUIInterpolation.InterpolateGUI(Text,
			SelrolinGUIInterpolation.ModTypes.ALPHA,
			SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			new Vector3(0, 0, 0),
			new Vector3(0.7f, 0, 0),
			0.3f);
		
		Tapped = true;
		
		yield return new WaitForSeconds(1f);
		// Drives the hint's alpha back to 0 before the window closes.
		SelrolinGUIInterpolation.InterpolateGUI(Text,
			SelrolinGUIInterpolation.ModTypes.ALPHA,
			SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
			new Vector3(0, 0, 0),
			new Vector3(0, 0, 0),
			0.3f);
		
		Tapped = false;
	}
	
	/// <summary>
	/// Called every frame. The first call while the comic plays stamps startTime, so cue times
	/// count from when the comic actually starts rather than from Awake. Ids outside 1–12 run no
	/// timeline and end only through Escape or a double tap.
	/// </summary>
	public void HandleIntroAnimations()
	{
		if(ComicIsPlaying)
		{
			// startTime == 0 marks the timeline as not started. realtimeSinceStartup is unscaled,
			// so the cues keep their timing even if Time.timeScale changes.
			if(startTime == 0) startTime = Time.realtimeSinceStartup;
			switch(CritterEscape.MotionComicId)
			{
			case 1:
				IntroAnimation_1();
				break;
			case 2:
				IntroAnimation_2();
				break;
			case 3:
				IntroAnimation_3();
				break;
			case 4:
				IntroAnimation_4();
				break;
			case 5:
				IntroAnimation_5();
				break;
			case 6:
				IntroAnimation_6();
				break;
			case 7:
				IntroAnimation_7();
				break;
			case 8:
				IntroAnimation_8();
				break;
			case 9:
				IntroAnimation_9();
				break;
			case 10:
				IntroAnimation_10();
				break;
			case 11:
				IntroAnimation_11();
				break;
			case 12:
				IntroAnimation_12();
				break;
			}
		}
	}
	
	/// <summary>
	/// Requires the comic to be playing, so Escape or a tap before the start does nothing. The
	/// completed flag makes repeated calls from cues, keys or taps have no further effect.
	/// </summary>
	public void ComicCompleted()
	{
		if(ComicIsPlaying && !ComicHasCompleted)
		{
			ComicHasCompleted = true;
			StartCoroutine("ShowTitle");
		}
	}
	
	/// <summary>
	/// Clearing ComicIsPlaying stops HandleIntroAnimations, so any remaining cues never fire. The
	/// backdrop fades to 0.85 and the titles to full alpha over 0.5 seconds. After 1.5 seconds
	/// isLoadingLevel is set, and the next DoUpdate begins the level load.
	/// </summary>
	IEnumerator ShowTitle()
	{
		ComicIsPlaying = false;
		SelrolinGUIInterpolation.InterpolateGUI(LoadingBG, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0.85f, 0, 0), 0.5f);
		SelrolinGUIInterpolation.InterpolateGUI(LoadingText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.5f);
		SelrolinGUIInterpolation.InterpolateGUI(LoadingTextNE, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 0.5f);
		yield return new WaitForSeconds(1.5f);
		isLoadingLevel = true;
	}
	
	/// <summary>
	/// First panel of the three-part sequence, and the only one sized by the
	/// screen-to-base-resolution ratio. It fades in at 0.1 s and zooms from 1.4 to 2.0 while moving
	/// left between 2 s and 3 s. At 4 s it switches MotionComicId to 2 and requests the MotionComic
	/// menu again.
	/// </summary>
	public void IntroAnimation_1()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = (Screen.width / CritterEscape.BaseResolution.x);
		float screenHeightMod = (Screen.height / CritterEscape.BaseResolution.y);
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 1.4f;
			Image.ScreenPosition = new Rect(100 * screenWidthMod, 150 * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 2 && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEINOUT, new Vector3(1.4f, 0, 0), new Vector3(2.0f, 0, 0), 1);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEINOUT, new Vector3(0, 0, 0), new Vector3(-650 * screenWidthMod, 0, 0), 1);
		}
		if(timeSinceStart > 4 && !cue4)
		{
			cue4 = true;
			// Checked so that a finished comic never chains on to the next panel.
			if(!ComicHasCompleted)
			{
				CritterEscape.MotionComicId = 2;
				CritterEscape.DisplayMenu("NONE");
				CritterEscape.DisplayMenu("MotionComic");
			}
		}
	}
	
	/// <summary>
	/// Second panel: at 0.1 s it starts an elastic move of 100 units to the left. At 1.2 s it
	/// chains to id 3 the same way panel 1 chains to this one.
	/// </summary>
	public void IntroAnimation_2()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(-100 * screenWidthMod, 0, 0), 1);
		}
		if(timeSinceStart > 1.2f && !cue4)
		{
			cue4 = true;
			if(!ComicHasCompleted)
			{
				CritterEscape.MotionComicId = 3;
				CritterEscape.DisplayMenu("NONE");
				CritterEscape.DisplayMenu("MotionComic");
			}
		}
	}
	
	/// <summary>
	/// Last panel of the chained sequence. From 0.1 s it moves 450 units and shrinks from its
	/// current scale (2, set in Setup) to 1.3 over 3 seconds. It fades out from 2 s to 3 s and
	/// finishes at 3.5 s.
	/// </summary>
	public void IntroAnimation_3()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.LINEAR, new Vector3(0, 0, 0), new Vector3(450 * screenWidthMod, 0, 0), 3);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.LINEAR, new Vector3(Image.Scale, 0, 0), new Vector3(1.3f, 0, 0), 3);
		}
		if(timeSinceStart > 1 && !cue2)
		{
			cue2 = true;
		}
		if(timeSinceStart > 2 && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 1.0f);
		}
		if(timeSinceStart > 3.5f && !cue4)
		{
			cue4 = true;
			ComicCompleted();
		}
	}
	
	/// <summary>
	/// Comic 4's timeline, the longest one. It fades in at 0.1 s, then makes two linear pans, from
	/// 1 s to 3 s and from 3 s to 5.5 s. From 6.5 s to 9.5 s it zooms from 2.05 to 2.6 while
	/// panning. A two-second fade starts at 7.5 s, and the comic completes at 10 s.
	/// </summary>
	public void IntroAnimation_4()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 2.05f;
			Image.ScreenPosition = new Rect(-500 * screenWidthMod, 250 * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 1 && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.LINEAR, new Vector3(0, 0, 0), new Vector3(400 * screenWidthMod, -170 * screenHeightMod, 0), 2);
		}
		if(timeSinceStart > 3 && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.LINEAR, new Vector3(0, 0, 0), new Vector3(580 * screenWidthMod, 0, 0), 2.5f);
		}
		if(timeSinceStart > 6.5f && !cue4)
		{
			cue4 = true;
			// Starting from Image.Scale rather than a constant keeps the zoom continuous with the
			// sprite's current scale.
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.LINEAR, new Vector3(Image.Scale, 0, 0), new Vector3(2.6f, 0, 0), 3);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.LINEAR, new Vector3(0, 0, 0), new Vector3(100 * screenWidthMod, 0, 0), 3);
		}
		if(timeSinceStart > 7.5f && !cue5)
		{
			cue5 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.LINEAR, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 2);
		}
		if(timeSinceStart > 10 && !cue7)
		{
			cue7 = true;
			ComicCompleted();
		}
	}
	
	/// <summary>
	/// Comic 5: fades in at 0.1 s at scale 2.2, then shrinks to 1.8 while moving left and up from 1
	/// s to 4 s. It fades out from 4 s to 5 s and finishes at 5 s, so the fade ends just as the
	/// title card starts.
	/// </summary>
	public void IntroAnimation_5()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 2.2f;
			Image.ScreenPosition = new Rect(480 * screenWidthMod, 270 * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 1 && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.LINEAR, new Vector3(Image.Scale, 0, 0), new Vector3(1.8f, 0, 0), 3);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-840 * screenWidthMod, -100 * screenHeightMod, 0), 3);
		}
		if(timeSinceStart > 4 && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 1);
		}
		if(timeSinceStart > 5 && !cue4)
		{
			cue4 = true;
			ComicCompleted();
		}
	}
	
	/// <summary>
	/// Comic 6: the image is placed above the vertical centre by half the strip height plus 200
	/// units. For a 768-high screen, a 341-high strip and a factor of 1, y = 384 - (170.5 + 200) =
	/// 13.5. From 2 s it shrinks from 2.5 to 1.25 while moving 175 units down. It fades from 5 s
	/// and finishes at 6 s.
	/// </summary>
	public void IntroAnimation_6()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		float centerY = Screen.height * 0.5f;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 2.5f;
			Image.ScreenPosition = new Rect(0, centerY-((Image.TexturePosition.height * 0.5f) + 200) * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 2 && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(Image.Scale, 0, 0), new Vector3(1.25f, 0, 0), 1);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0, 175 * screenHeightMod, 0), 1);
		}
		if(timeSinceStart > 5 && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 1);
		}
		if(timeSinceStart > 6 && !cue4)
		{
			cue4 = true;
			ComicCompleted();
		}
	}
	
	/// <summary>
	/// Comic 7: fades in at 0.1 s at scale 2 and holds until 3 s. It then shrinks to 1.4 while
	/// moving left and slightly down over one second, fades from 5 s and finishes at 6 s.
	/// </summary>
	public void IntroAnimation_7()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 2f;
			Image.ScreenPosition = new Rect(500 * screenWidthMod, 120 * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 3 && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(Image.Scale, 0, 0), new Vector3(1.4f, 0, 0), 1);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-600 * screenWidthMod, 50 * screenHeightMod, 0), 1);
		}
		if(timeSinceStart > 5 && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 1);
		}
		if(timeSinceStart > 6 && !cue4)
		{
			cue4 = true;
			ComicCompleted();
		}
	}
	
	/// <summary>
	/// Comic 8: starts at scale 1.3 near the left edge, raised 35 units above a vertically centred
	/// position. From 1 s it zooms in to 1.6 while moving left, then fades from 4 s and finishes at
	/// 5 s.
	/// </summary>
	public void IntroAnimation_8()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		float centerY = Screen.height * 0.5f;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 1.3f;
			Image.ScreenPosition = new Rect(20 * screenWidthMod, centerY-((Image.TexturePosition.height * 0.5f) + 35) * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 1 && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(Image.Scale, 0, 0), new Vector3(1.6f, 0, 0), 1);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-270 * screenWidthMod, 0, 0), 1);
		}
		if(timeSinceStart > 4 && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 1);
		}
		if(timeSinceStart > 5 && !cue4)
		{
			cue4 = true;
			ComicCompleted();
		}
	}
	
	/// <summary>
	/// Comic 9: fades in at scale 2 and holds until 3 s. It then shrinks to 1.3 while moving 510
	/// units left, fades from 5 s and finishes at 6 s.
	/// </summary>
	public void IntroAnimation_9()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 2f;
			Image.ScreenPosition = new Rect(400 * screenWidthMod, 150 * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 3 && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(Image.Scale, 0, 0), new Vector3(1.3f, 0, 0), 1);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-510 * screenWidthMod, 0, 0), 1);
		}
		if(timeSinceStart > 5 && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 1);
		}
		if(timeSinceStart > 6 && !cue4)
		{
			cue4 = true;
			ComicCompleted();
		}
	}
	
	/// <summary>
	/// Comic 10 uses two position interpolations. An eased one starts at 0.5 s, and an elastic one
	/// starts at 1.5 s, just as the first ends. The comic fades from 4 s and finishes at 5 s,
	/// tracked by cue5 instead of cue4.
	/// </summary>
	public void IntroAnimation_10()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 2f;
			Image.ScreenPosition = new Rect(280 * screenWidthMod, 150 * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 0.5f && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-160 * screenWidthMod, 0, 0), 1);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(Image.Scale, 0, 0), new Vector3(1.3f, 0, 0), 1);
		}
		if(timeSinceStart > 1.5f && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0, 0, 0), new Vector3(-200 * screenWidthMod, 0, 0), 1);
		}
		if(timeSinceStart > 4 && !cue4)
		{
			cue4 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 1);
		}
		if(timeSinceStart > 5 && !cue5)
		{
			cue5 = true;
			ComicCompleted();
		}
	}
	
	/// <summary>
	/// Comic 11: starts at scale 2, vertically centred by its half height. From 3 s it shrinks to
	/// 1.3 while moving left and up, then fades from 5 s and finishes at 6 s.
	/// </summary>
	public void IntroAnimation_11()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		float centerY = Screen.height * 0.5f;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 2f;
			Image.ScreenPosition = new Rect(190 * screenWidthMod, centerY-(Image.TexturePosition.height * 0.5f) * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 3 && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(Image.Scale, 0, 0), new Vector3(1.3f, 0, 0), 1);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-200 * screenWidthMod, -35 * screenHeightMod, 0), 1);
		}
		if(timeSinceStart > 5 && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 1);
		}
		if(timeSinceStart > 6 && !cue4)
		{
			cue4 = true;
			ComicCompleted();
		}
	}
	
	/// <summary>
	/// Comic 12: fades in at scale 1.8. From 1.5 s it eases to 1.7 while moving 700 units left,
	/// then fades from 4 s and finishes at 5 s.
	/// </summary>
	public void IntroAnimation_12()
	{
		float timeSinceStart = Time.realtimeSinceStartup - startTime;
		float screenWidthMod = GUIAtlas.AspectMod.x;
		float screenHeightMod = GUIAtlas.AspectMod.y;
		
		if(timeSinceStart > 0.1f && !cue1)
		{
			cue1 = true;
			Image.Scale = 1.8f;
			Image.ScreenPosition = new Rect(400 * screenWidthMod, 150 * screenHeightMod, (Image.TexturePosition.width * screenWidthMod), (Image.TexturePosition.height * ImageHeightStretch * screenHeightMod));
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1);
		}
		if(timeSinceStart > 1.5f && !cue2)
		{
			cue2 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(Image.Scale, 0, 0), new Vector3(1.7f, 0, 0), 1);
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(-700 * screenWidthMod, 0, 0), 1);
		}
		if(timeSinceStart > 4 && !cue3)
		{
			cue3 = true;
			SelrolinGUIInterpolation.InterpolateGUI(Image, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0, 0, 0), 1);
		}
		if(timeSinceStart > 5 && !cue4)
		{
			cue4 = true;
			ComicCompleted();
		}
	}
}
