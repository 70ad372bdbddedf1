/*
 * Builds and runs a paged help overlay drawn from static sprites. Setup loads a language-specific
 * atlas into a new sprite layer, creates a dimmed backdrop, frame pieces, a nine-slice panel and
 * eight text/image page pairs, lowers the volume, records when the pause began, then calls Redraw.
 * Redraw lays every sprite out around the screen centre, scaled by GUIAtlas.AspectMod, and ends in
 * UpdateScreens, which shows only the pair for CurrentHelpPage. A component instance polls input
 * at each frame's end, where a press-and-release advances the page and runs the frame slide-in.
 * Close folds the time spent here back into the level's paused time and restores the volume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class HelpScreen : MonoBehaviour {
	/// <summary>
	/// Full-screen black backdrop, drawn at 0.8 alpha by Setup.
	/// </summary>
	public static Sprite Background;
	
	/// <summary>
	/// HelpTextN and HelpImageN form page N; UpdateScreens keeps only the pair matching
	/// CurrentHelpPage visible.
	/// </summary>
	public static Sprite HelpText1;
	public static Sprite HelpText2;
	public static Sprite HelpText3;
	public static Sprite HelpText4;
	public static Sprite HelpText5;
	public static Sprite HelpText6;
	public static Sprite HelpText7;
	public static Sprite HelpText8;
	
	public static Sprite HelpImage1;
	public static Sprite HelpImage2;
	public static Sprite HelpImage3;
	public static Sprite HelpImage4;
	public static Sprite HelpImage5;
	public static Sprite HelpImage6;
	public static Sprite HelpImage7;
	public static Sprite HelpImage8;
	
	public static Sprite HowToPlay;
	
	/// <summary>
	/// 1-based page index, meaningful from 1 to 8. Being static, it keeps its value between
	/// openings and is reset to 1 only when the last page is clicked past.
	/// </summary>
	public static int CurrentHelpPage = 1;
	
	/// <summary>
	/// The frame pieces start off-screen above and below the screen and are slid inward by
	/// HandleIntroAnimations.
	/// </summary>
	public static Sprite BGTop, BGBottom, BGTopStretch, BGBottomStretch;
	public static GUIPanel MainPanel;
	
	/// <summary>
	/// Decides where the last click leads: the HUD when true, which also clears the flag, or the
	/// pause menu otherwise.
	/// </summary>
	public static bool	IsFirstPlay = false;
	/// <summary>
	/// Time.time when Setup ran; Close reports the time since then.
	/// </summary>
	public static float TimeStarted = 0;
	
	/// <summary>
	/// Real-time moment of the first HandleIntroAnimations call for this instance; 0 means it has
	/// not been taken yet.
	/// </summary>
	protected float		startTime;
	
	/// <summary>
	/// Every sprite is pushed onto one new layer, whose index is returned to the caller. All static
	/// sprites must exist before Redraw, UpdateScreens or DisableAll touch them, so this runs
	/// first.
	/// </summary>
	public static int Setup() 
	{
		int main_layer = SpriteCollection.AddLayer();
		
		// The language code appears twice in the path; for a code "en" it resolves to
		// "GUI/Materials/en/mHelpAtlas_en".
		Material atlas = Resources.Load( "GUI/Materials/" + CritterEscape.CurrentLanguage + "/mHelpAtlas_" + CritterEscape.CurrentLanguage ) as Material;
		
		Background 			= new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, Background );
		Background.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_BlackSpace );
		Background.Alpha = 0.8f;
		
		
		BGBottomStretch	= new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, BGBottomStretch );
		BGBottomStretch.TexturePosition = new Rect(	GUIAtlas.HelpAtlas_GRAPHIC_FrameCenter		);
		
		BGTopStretch	= new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, BGTopStretch );
		BGTopStretch.TexturePosition = new Rect(	GUIAtlas.HelpAtlas_GRAPHIC_FrameCenter		);
		
		BGBottom		= new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, BGBottom );
		BGBottom.TexturePosition = new Rect(		GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom		);
		
		BGTop			= new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, BGTop );
		BGTop.TexturePosition = new Rect(			GUIAtlas.HelpAtlas_GRAPHIC_FrameTop			);
		
		MainPanel = new GUIPanel( main_layer, atlas, GUIAtlas.HelpAtlas_9SLICE_Standard );
		
		HelpText1 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpText1 );
		// Pages 1 and 2, both text and image, depend on the control scheme; PathDrawing uses the
		// same hand-motion image for both pages, while the other scheme uses a D-pad and a swipe
		// image.
		if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing) {
			HelpText1.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_TouchAndDragToDrawLine 	);
		} else {
			HelpText1.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_RollYourThumbToNavigate 	);
		}
		
		HelpText2 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpText2 );
		if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing) {
			HelpText2.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_TouchAndHoldToPauseAndRedraw 	);
		} else {
			HelpText2.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_SwipeToMoveContinuously 	);
		}
		
		HelpText3 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpText3 );
		HelpText3.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_TapToStopMoving 	);
		
		HelpText4 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpText4 );
		HelpText4.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_PinchToZoom 	);
		
		HelpText5 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpText5 );
		HelpText5.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_DontGetCaught 	);
		
		HelpText6 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpText6 );
		HelpText6.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_FindTheExitToEscape 	);
		
		HelpText7 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpText7 );
		HelpText7.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_CompleteChallengesFindCrystalsEarnStars 	);
		
		HelpText8 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpText8 );
		HelpText8.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_SpecialPickupsLastEntireLevel 	);
		
		
		HelpImage1 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpImage1 );
		if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing) {
			HelpImage1.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_DrawALineHandMotion );
		} else {
			HelpImage1.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_DPadHandMotion );
		}
		
		HelpImage2 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpImage2 );
		if (CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing) {
			HelpImage2.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_DrawALineHandMotion );
		} else {
			HelpImage2.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_SwipeHandMotion );
		}
		
		HelpImage3 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpImage3 );
		HelpImage3.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_TapToStopHandMotion 	);
		
		HelpImage4 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpImage4 );
		HelpImage4.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_ZoomInHandMotion 	);
		
		HelpImage5 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpImage5 );
		HelpImage5.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_GuardChaseIllustration 	);
		
		HelpImage6 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpImage6 );
		HelpImage6.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_FindTheExitIllustration 	);
		
		HelpImage7 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpImage7 );
		HelpImage7.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_CollectCrystalsIllustration 	);
		
		HelpImage8 = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HelpImage8 );
		HelpImage8.TexturePosition = new Rect( GUIAtlas.HelpAtlas_GRAPHIC_HavingTroubleIllustration 	);
		
		HowToPlay = new Sprite( atlas );
		SpriteCollection.PushBack( main_layer, HowToPlay );
		HowToPlay.TexturePosition = new Rect( GUIAtlas.HelpAtlas_TEXT_HowToPlay 	);
		
		// Close subtracts this stamp from Time.time to add the help screen's duration to the
		// level's paused time.
		CritterEscape.TimePauseStarted = Time.time;
		// The volume is changed only when not muted, so a muted setting is left alone here and in
		// Close.
		if (!CritterEscape.IsMuted) AudioListener.volume = 0.4f;
		
		TimeStarted = Time.time;
		
		// Lays out the freshly created sprites at the current screen size and applies page
		// visibility.
		Redraw( Screen.width, Screen.height );
		
		return main_layer;
	}
	
	/// <summary>
	/// Takes pixel dimensions and places everything relative to their centre, multiplying
	/// atlas-unit sizes and offsets by AspectMod so layouts scale with resolution.
	/// </summary>
	public static void Redraw( int screenWidth, int screenHeight )
	{
    	float screenW = screenWidth;
		float screenH = screenHeight;
		float halfW		= screenW * 0.5f;
		float halfH		= screenH * 0.5f;
		float aspectX = GUIAtlas.AspectMod.x;
		float aspectY = GUIAtlas.AspectMod.y;
				
		Background.ScreenPosition 	= new Rect( 0, 0, screenW, screenH 	);
		
		// Top stretch sits directly above BGTop: with aspectY 1 and frame-top height h, BGTop
		// spans y -h to 0 and the stretch spans -(96+h) to -h, both off-screen before the
		// slide-in.
		BGTopStretch.ScreenPosition = new Rect( 0, (96 + GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height) * -aspectY, screenW, 96 * aspectY		);
		// Bottom stretch starts where BGBottom ends: BGBottom begins at screenH, so the stretch
		// begins at screenH plus the scaled frame-bottom height, fully below the screen.
		BGBottomStretch.ScreenPosition = new Rect( 0, screenH+(GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height*aspectY), screenW, 24 * aspectY		);
		
		BGTop.ScreenPosition 		= new Rect( 0, GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height * -aspectY, screenW, GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height*aspectY 	);
		
		BGBottom.ScreenPosition 	= new Rect( 0, screenH, screenW, GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height * aspectY 	);
		
		// Shared downward shift applied to the panel and all page content.
		float yDrift = 15 * aspectY;
		
		// Panel size is fixed in atlas units and scaled per axis; its vertical placement sits a
		// further 30 units below the content centre.
		MainPanel.SetSize( new Vector2( 631*aspectX, 385*aspectY ) );
		MainPanel.SetPosition( new Vector2( halfW, halfH + yDrift + 30*aspectY ) );
		
		// Each page text is centred horizontally and vertically centred 150 units below the
		// shifted centre; at screenH 768 and aspectY 1 that centre lands at y 384+15+150 = 549.
		HelpText1.ScreenPosition = new Rect( 	halfW - HelpText1.TexturePosition.width * aspectX * 0.5f, 
												halfH + yDrift - HelpText1.TexturePosition.height * aspectY * 0.5f + 150 * aspectY,
												HelpText1.TexturePosition.width * aspectX, 
												HelpText1.TexturePosition.height * aspectY 	);
		
		HelpText2.ScreenPosition = new Rect( 	halfW - HelpText2.TexturePosition.width * aspectX * 0.5f, 
												halfH + yDrift - HelpText2.TexturePosition.height * aspectY * 0.5f + 150 * aspectY,
												HelpText2.TexturePosition.width * aspectX, 
												HelpText2.TexturePosition.height * aspectY 	);
		
		HelpText3.ScreenPosition = new Rect( 	halfW - HelpText3.TexturePosition.width * aspectX * 0.5f, 
												halfH + yDrift - HelpText3.TexturePosition.height * aspectY * 0.5f + 150 * aspectY,
												HelpText3.TexturePosition.width * aspectX, 
												HelpText3.TexturePosition.height * aspectY 	);
		
		HelpText4.ScreenPosition = new Rect( 	halfW - HelpText4.TexturePosition.width * aspectX * 0.5f, 
												halfH + yDrift - HelpText4.TexturePosition.height * aspectY * 0.5f + 150 * aspectY,
												HelpText4.TexturePosition.width * aspectX, 
												HelpText4.TexturePosition.height * aspectY 	);
		
		HelpText5.ScreenPosition = new Rect( 	halfW - HelpText5.TexturePosition.width * aspectX * 0.5f, 
												halfH + yDrift - HelpText5.TexturePosition.height * aspectY * 0.5f + 150 * aspectY,
												HelpText5.TexturePosition.width * aspectX, 
												HelpText5.TexturePosition.height * aspectY 	);
		
		HelpText6.ScreenPosition = new Rect( 	halfW - HelpText6.TexturePosition.width * aspectX * 0.5f, 
												halfH + yDrift - HelpText6.TexturePosition.height * aspectY * 0.5f + 150 * aspectY,
												HelpText6.TexturePosition.width * aspectX, 
												HelpText6.TexturePosition.height * aspectY 	);
		
		// Unlike the other texts, the 160 offset is inside the scaled term, centring this text 160
		// units below instead of 150.
		HelpText7.ScreenPosition = new Rect( 	halfW - HelpText7.TexturePosition.width * aspectX * 0.5f, 
												halfH + yDrift - ( HelpText7.TexturePosition.height * 0.5f - 160) * aspectY,
												HelpText7.TexturePosition.width * aspectX, 
												HelpText7.TexturePosition.height * aspectY 	);
		
		HelpText8.ScreenPosition = new Rect( 	halfW - HelpText8.TexturePosition.width * aspectX * 0.5f, 
												halfH + yDrift - HelpText8.TexturePosition.height * aspectY * 0.5f + 150 * aspectY,
												HelpText8.TexturePosition.width * aspectX, 
												HelpText8.TexturePosition.height * aspectY 	);
		
		
		// Page images are centred on (halfW, halfH + yDrift), above the text band.
		HelpImage1.ScreenPosition = new Rect( halfW 	- HelpImage1.TexturePosition.width * aspectX	* 0.5f, 
											  halfH + yDrift 	- HelpImage1.TexturePosition.height * aspectY * 0.5f		, 
											  HelpImage1.TexturePosition.width * aspectX, 
											  HelpImage1.TexturePosition.height * aspectY )						;
		
		HelpImage2.ScreenPosition = new Rect(halfW 	- HelpImage2.TexturePosition.width * aspectX	* 0.5f, 
											  halfH + yDrift 	- HelpImage2.TexturePosition.height * aspectY * 0.5f		, 
											  HelpImage2.TexturePosition.width * aspectX, 
											  HelpImage2.TexturePosition.height * aspectY )						;
		HelpImage3.ScreenPosition = new Rect( halfW 	- HelpImage3.TexturePosition.width * aspectX	* 0.5f, 
											  halfH + yDrift 	- HelpImage3.TexturePosition.height * aspectY * 0.5f		, 
											  HelpImage3.TexturePosition.width * aspectX, 
											  HelpImage3.TexturePosition.height * aspectY )						;
		
		// This image alone is nudged 6 scaled units left of centre.
		HelpImage4.ScreenPosition = new Rect( halfW 	- (HelpImage4.TexturePosition.width * 0.5f + 6)* aspectX	, 
											  halfH + yDrift 	- HelpImage4.TexturePosition.height * aspectY * 0.5f		, 
											  HelpImage4.TexturePosition.width * aspectX, 
											  HelpImage4.TexturePosition.height * aspectY )						;
					
		HelpImage5.ScreenPosition = new Rect( halfW 	- HelpImage5.TexturePosition.width * aspectX	* 0.5f, 
											  halfH + yDrift 	- HelpImage5.TexturePosition.height * aspectY * 0.5f		, 
											  HelpImage5.TexturePosition.width * aspectX, 
											  HelpImage5.TexturePosition.height * aspectY )						;
		
		HelpImage6.ScreenPosition = new Rect( halfW 	- HelpImage6.TexturePosition.width * aspectX	* 0.5f					, 
											  halfH + yDrift 	- HelpImage6.TexturePosition.height * aspectY * 0.5f		, 
											  HelpImage6.TexturePosition.width * aspectX, 
											  HelpImage6.TexturePosition.height * aspectY 							)	;
		// This image is raised 5 scaled units above the usual centre.
		HelpImage7.ScreenPosition = new Rect( halfW 	- HelpImage7.TexturePosition.width * aspectX	* 0.5f					, 
											  halfH + yDrift 	- (HelpImage7.TexturePosition.height * 0.5f + 5) * aspectY		, 
											  HelpImage7.TexturePosition.width * aspectX, 
											  HelpImage7.TexturePosition.height * aspectY 							)	;
		
		HelpImage8.ScreenPosition = new Rect( halfW 	- HelpImage8.TexturePosition.width * aspectX	* 0.5f					, 
											  halfH + yDrift 	- HelpImage8.TexturePosition.height * 0.5f * aspectY		, 
											  HelpImage8.TexturePosition.width * aspectX, 
											  HelpImage8.TexturePosition.height * aspectY 							)	;
		
		// Title is centred horizontally at a fixed 58 scaled units from the top, independent of
		// screen height.
		HowToPlay.ScreenPosition = new Rect( halfW - HowToPlay.TexturePosition.width * aspectX * 0.5f, 
											58*aspectY,
											HowToPlay.TexturePosition.width * aspectX,
											HowToPlay.TexturePosition.height * aspectY );
		
		// Redraw only moves sprites, so page visibility is reapplied here after every layout.
		UpdateScreens();
	}
	
	
	
	
	
	
	/// <summary>
	/// Hides every page, then shows the current pair; a CurrentHelpPage outside 1 to 8 leaves all
	/// pages hidden.
	/// </summary>
	public static void UpdateScreens()
	{
		DisableAll();
		switch( CurrentHelpPage ) {
			case 1: HelpText1.Alpha = 1.0f; HelpImage1.Alpha = 1.0f; break;
			case 2: HelpText2.Alpha = 1.0f; HelpImage2.Alpha = 1.0f; break;
			case 3: HelpText3.Alpha = 1.0f; HelpImage3.Alpha = 1.0f; break;
			case 4: HelpText4.Alpha = 1.0f; HelpImage4.Alpha = 1.0f; break;
			case 5: HelpText5.Alpha = 1.0f; HelpImage5.Alpha = 1.0f; break;
			case 6: HelpText6.Alpha = 1.0f; HelpImage6.Alpha = 1.0f; break;
			case 7: HelpText7.Alpha = 1.0f; HelpImage7.Alpha = 1.0f; break;
			case 8: HelpText8.Alpha = 1.0f; HelpImage8.Alpha = 1.0f; break;
		}
	}
	
	public static void DisableAll()
	{
		HelpText1.Alpha = 0f;
		HelpText2.Alpha = 0f;
		HelpText3.Alpha = 0f;
		HelpText4.Alpha = 0f;
		HelpText5.Alpha = 0f;
		HelpText6.Alpha = 0f;
		HelpText7.Alpha = 0f;
		HelpText8.Alpha = 0f;
		
		HelpImage1.Alpha = 0f;
		HelpImage2.Alpha = 0f;
		HelpImage3.Alpha = 0f;
		HelpImage4.Alpha = 0f;
		HelpImage5.Alpha = 0f;
		HelpImage6.Alpha = 0f;
		HelpImage7.Alpha = 0f;
		HelpImage8.Alpha = 0f;
	}
	/// <summary>
	/// Adds the seconds since Setup's pause stamp to TimeLevelPaused, reports the time spent since
	/// TimeStarted, and returns the volume to 1 unless muted.
	/// </summary>
	public static void Close()
	{
		CritterEscape.TimeLevelPaused += Time.time - CritterEscape.TimePauseStarted;
		CritterEscape.TrackEvent("Time Logged In About Screen", Time.time - TimeStarted, true);
		if (!CritterEscape.IsMuted) AudioListener.volume = 1;
	}
	
	private void Awake()
	{
		// Zero makes HandleIntroAnimations take its own start time on its first call.
		startTime = 	0;
		
		// The loop runs for this component's lifetime and replaces a per-frame Update method.
		StartCoroutine( CoroutineUpdate() );
	}
			
	private IEnumerator CoroutineUpdate()
	{
		while( true )
		{
			// Input and animation work happen after each frame has been rendered.
			yield return new WaitForEndOfFrame();
			DoUpdate();
			
			HandleIntroAnimations();
		}
	}
	
	private void DoUpdate()
	{
		// Escape leaves for the pause menu and the Menu key is ignored; both return before the
		// mouse state is copied, so mouseDownLastFrame keeps its older value for that frame.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			CritterEscape.DisplayMenu("PauseMenu");
			return;
		} else if (Input.GetKeyDown(KeyCode.Menu)) {
			return;
		}
			
		// GetKey gives the held state; comparing it with the previous frame's value in DoClick
		// turns it into press and release edges.
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		
		DoClick();
		
		mouseDownLastFrame = mouseDownThisFrame;
		
	}
		protected bool	introAnimationStarted = false;
		
		protected Vector2 mouseDown, mouseUp;
		protected bool mouseDownLastFrame, mouseDownThisFrame;
		/// <summary>
		/// A release anywhere on screen counts as a click. Positions are stored with y flipped so 0
		/// is the top of the screen.
		/// </summary>
		public void DoClick() {
			
			
			float mouseX = Input.mousePosition.x;
			float mouseY = Screen.height - Input.mousePosition.y;
			
			// Press edge: up last frame, down now.
			if (!mouseDownLastFrame && mouseDownThisFrame) {	
				mouseDown = new Vector2(mouseX,mouseY);
			}
			// Release edge: down last frame, up now; each one advances exactly one page.
			if (mouseDownLastFrame && !mouseDownThisFrame) {	
				mouseUp = new Vector2(mouseX,mouseY);
				
				CurrentHelpPage ++;
				// Clicking past page 8 plays the click sound, rewinds to page 1 for the next
				// opening and switches menus without calling UpdateScreens.
				if( CurrentHelpPage > 8 ) {
					CritterEscape.PlaySound( CritterEscape.sClick, Vector3.zero );
					CurrentHelpPage = 1;
					if( IsFirstPlay ) {
						IsFirstPlay = false;
						CritterEscape.DisplayMenu( "HUD" );
					}
					else {
						CritterEscape.DisplayMenu( "PauseMenu" );
					}
				} else {
					UpdateScreens();
				}
			}
		}
		
		
		
		/// <summary>
		/// Starts the four frame slides once, 0.1 s after the first call. Real time is used, so the
		/// delay still elapses when the game's time scale is zero.
		/// </summary>
		public void HandleIntroAnimations()
		{
			
			if (startTime == 0) {
				startTime = Time.realtimeSinceStartup;
			}
			
			float timeSinceOpened = (Time.realtimeSinceStartup - startTime);
			
			// The flag keeps the slides from restarting each frame; it belongs to this instance.
			if( timeSinceOpened > 0.100f && ! introAnimationStarted ) {
				introAnimationStarted = true;
				// Each slide is relative and lasts 20 * 0.01 = 0.2 s. The top pieces move down by
				// their off-screen offset plus extra, so BGTop ends at y 96*aspectY. The bottom
				// pieces move up, so BGBottom ends (frame-bottom height + 24) scaled units above
				// the screen's bottom edge.
				SelrolinGUIInterpolation.InterpolateGUI( BGTopStretch,	SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 	new Vector3( 0, 0, 0 ), new Vector3( 0	, 123 * GUIAtlas.AspectMod.y, 0), 20 *0.01f );
				SelrolinGUIInterpolation.InterpolateGUI( BGBottomStretch,SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 	new Vector3( 0, 0, 0 ), new Vector3( 0	, -54 * GUIAtlas.AspectMod.y, 0), 20 *0.01f );
				SelrolinGUIInterpolation.InterpolateGUI( BGTop, 			SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 	new Vector3( 0, 0, 0 ), new Vector3( 0	, (GUIAtlas.HelpAtlas_GRAPHIC_FrameTop.height + 96) * GUIAtlas.AspectMod.y, 0), 20 *0.01f );
				SelrolinGUIInterpolation.InterpolateGUI( BGBottom, 		SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 	new Vector3( 0, 0, 0 ), new Vector3( 0	, (GUIAtlas.HelpAtlas_GRAPHIC_FrameBottom.height+24) * -GUIAtlas.AspectMod.y, 0), 20 *0.01f );
			}
			
			
		}
}
