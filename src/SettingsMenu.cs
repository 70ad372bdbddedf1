/*
 * Builds and runs the settings screen. Setup loads the language-specific atlas materials, pushes
 * every sprite onto one new sprite layer, lays them out with Redraw, shades them with
 * UpdateButtonAlphas and returns the layer index. All sprites and panels are static, so Setup must
 * run before Redraw, UpdateButtonAlphas, ToggleSound, ToggleMusic or the input loop touch them. A
 * coroutine started in Awake polls the mouse at each frame end and acts on a tap only when press
 * and release both fall inside the same control. Sound, music and control scheme live in
 * CritterEscape's static settings, and UpdateButtonAlphas reads them back to show the current
 * choices.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SettingsMenu : MonoBehaviour
{
	public static Sprite Modal;
	public static Sprite BackButton;
	public static Sprite SettingsTitle;
	public static Sprite Option_Sound_Text;
	public static Sprite Option_Sound_On;
	public static Sprite Option_Sound_Off;
	public static Sprite Option_Sound_Bar;
	public static Sprite Option_Music_Text;
	public static Sprite Option_Music_On;
	public static Sprite Option_Music_Off;
	public static Sprite Option_Music_Bar;
	public static Sprite SetControl_Text;
	public static Sprite SetControl_Selected;
	public static Sprite SetControl_DPad;
	public static Sprite SetControl_Line;
	public static GUIPanel Panel;
	public static GUIPanel Panel2;
	/// <summary>
	/// Set by Setup; Close subtracts it from Time.time to get the seconds spent on this screen.
	/// </summary>
	public static float TimeStarted;
	
	public static Sprite BG = null;

	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();
		
		Material BGMat = Resources.Load("GUI/Materials/Backgrounds/mStartMenuBG") as Material;
		// The path repeats the language name twice, so language X gives
		// "GUI/Materials/X/mTitleAtlas_X"; the help atlas below follows the same pattern.
		Material TitleMat = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		Material HelpMat = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHelpAtlas_"+CritterEscape.CurrentLanguage) as Material;
		
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;

		BG = new Sprite(BGMat);
		SpriteCollection.PushBack(layer,BG);
		// Samples the full 1024 by 1024 texture; Redraw then stretches it over the whole screen.
		BG.TexturePosition = new Rect(0.0f,0.0f,1024.0f,1024.0f);
		Modal = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Modal);
		Modal.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
		// The modal is drawn over the background at 85% opacity, which dims the background behind
		// the panels.
		Modal.Alpha = 0.85f;
		
		Panel = new GUIPanel(layer,TitleMat, GUIAtlas.TitleAtlas_9SLICE_Standard );
		Panel.SetSize(new Vector2(760.0f*xMod, 450.0f*yMod));
		Panel.SetAlpha(1.0f);
		
		Panel2 = new GUIPanel(layer,TitleMat, GUIAtlas.TitleAtlas_9SLICE_Dimmer );
		// The dimmer panel is 26 by 28 units smaller than the standard panel, and Redraw places it
		// 2 units higher than the outer panel.
		Panel2.SetSize(new Vector2(734.0f*xMod, 422.0f*yMod));
		Panel2.SetAlpha(1.0f);
		
		BackButton = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,BackButton);
		BackButton.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;

		SettingsTitle = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,SettingsTitle);
		SettingsTitle.TexturePosition = GUIAtlas.TitleAtlas_TEXT_SettingsTitle;

		Option_Sound_Text = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Option_Sound_Text);
		Option_Sound_Text.TexturePosition = GUIAtlas.TitleAtlas_TEXT_Sound;

		Option_Sound_On = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Option_Sound_On);
		Option_Sound_On.TexturePosition = GUIAtlas.TitleAtlas_TEXT_On;

		Option_Sound_Off = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Option_Sound_Off);
		Option_Sound_Off.TexturePosition = GUIAtlas.TitleAtlas_TEXT_Off;

		Option_Sound_Bar = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Option_Sound_Bar);
		Option_Sound_Bar.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_SettingsBar;

		Option_Music_Text = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Option_Music_Text);
		Option_Music_Text.TexturePosition = GUIAtlas.TitleAtlas_TEXT_Music;

		Option_Music_On = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Option_Music_On);
		Option_Music_On.TexturePosition = GUIAtlas.TitleAtlas_TEXT_On;

		Option_Music_Off = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Option_Music_Off);
		Option_Music_Off.TexturePosition = GUIAtlas.TitleAtlas_TEXT_Off;

		Option_Music_Bar = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Option_Music_Bar);
		Option_Music_Bar.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_SettingsBar;
		
		// Unlike the other text sprites, this one comes from the help atlas, next to the control
		// pictures it labels.
		SetControl_Text = new Sprite(HelpMat);
		SpriteCollection.PushBack(layer,SetControl_Text);
		SetControl_Text.TexturePosition = GUIAtlas.HelpAtlas_TEXT_Controls;

		SetControl_DPad = new Sprite(HelpMat);
		SpriteCollection.PushBack(layer,SetControl_DPad);
		SetControl_DPad.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_DPadControlPicture;

		SetControl_Line = new Sprite(HelpMat);
		SpriteCollection.PushBack(layer,SetControl_Line);
		SetControl_Line.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_LineControlPicture;
		
		SetControl_Selected = new Sprite(HelpMat);
		SpriteCollection.PushBack(layer,SetControl_Selected);
		SetControl_Selected.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_ControlSelector;

		TimeStarted = Time.time;
		// Redraw must come first, because UpdateButtonAlphas copies the DPad and Line screen rects
		// that Redraw computes to place the selector.
		Redraw(Screen.width,Screen.height);
		UpdateButtonAlphas();
		
		return layer;
	}
	
	/// <summary>
	/// Screen rects use a top-left origin with y growing downward, and every offset is in atlas
	/// units scaled by AspectMod. Redraw does not move the selector, so call UpdateButtonAlphas
	/// after it to keep the frame on the chosen picture.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float sW = screenWidth;
		float sH = screenHeight;
		float sWH = sW * 0.5f;
		float sHH = sH * 0.5f;
		
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0.0f,0.0f,sW,sH);

		Modal.ScreenPosition = new Rect(0.0f, 0.0f, sW, sH);

		Panel.SetPosition(new Vector2(sWH,sHH+(7.0f*yMod)));
		Panel2.SetPosition(new Vector2(sWH,sHH+(5.0f*yMod)));
		
		// Centres the button 70 units in from the left edge and 70 units up from the bottom edge:
		// x is (70 - w/2)*xMod, so its centre lands at 70*xMod.
		BackButton.ScreenPosition = new Rect(	(70.0f-BackButton.TexturePosition.width*0.5f)*xMod, 
												sH - (70.0f+BackButton.TexturePosition.height*0.5f)*yMod, 
												BackButton.TexturePosition.width*xMod, 
												BackButton.TexturePosition.height*yMod);

		// Subtracting half the scaled width centres the sprite horizontally. For example, a
		// 1024-wide screen, a 200-wide texture and xMod 1 give x = 512 - 100 = 412, so the title
		// spans 412 to 612.
		SettingsTitle.ScreenPosition = new Rect(	sWH - SettingsTitle.TexturePosition.width*xMod*0.5f, 
													sHH - (SettingsTitle.TexturePosition.height*0.5f+220.0f)*yMod, 
													SettingsTitle.TexturePosition.width*xMod, 
													SettingsTitle.TexturePosition.height*yMod);



		SetControl_Text.ScreenPosition = new Rect(	sWH - (SetControl_Text.TexturePosition.width*0.5f*xMod), 
													sHH - ((SetControl_Text.TexturePosition.height*0.5f+140.0f)*yMod), 
													SetControl_Text.TexturePosition.width*xMod, 
													SetControl_Text.TexturePosition.height*yMod);
	
		// The DPad's right edge and the Line picture's left edge sit 20 units either side of
		// centre, leaving a 40-unit gap. Both pictures are vertically centred 20 units above the
		// screen middle.
		SetControl_DPad.ScreenPosition = new Rect(	sWH - (SetControl_DPad.TexturePosition.width+20.0f)*xMod, 
													sHH - ((SetControl_DPad.TexturePosition.height*0.5f+20.0f)*yMod), 
													SetControl_DPad.TexturePosition.width*xMod, 
													SetControl_DPad.TexturePosition.height*yMod);
		SetControl_Line.ScreenPosition = new Rect(	sWH + 20.0f*xMod, 
													sHH - ((SetControl_Line.TexturePosition.height*0.5f+20.0f)*yMod), 
													SetControl_Line.TexturePosition.width*xMod, 
													SetControl_Line.TexturePosition.height*yMod);



		// Each option row uses one offset below the screen centre: 150 for sound, then 85 for
		// music. Changing yOffset moves the label, On, Off and bar of that row together.
		float yOffset = 150.0f;

		Option_Sound_Text.ScreenPosition = new Rect(	sWH - (Option_Sound_Text.TexturePosition.width*0.5f+100.0f)*xMod, 
														sHH + yOffset*yMod, 
														Option_Sound_Text.TexturePosition.width*xMod, 
														Option_Sound_Text.TexturePosition.height*yMod);
	
		Option_Sound_On.ScreenPosition = new Rect(	sWH + 5.0f*xMod, 
													sHH + yOffset*yMod, 
													Option_Sound_On.TexturePosition.width*xMod, 
													Option_Sound_On.TexturePosition.height*yMod);
		Option_Sound_Off.ScreenPosition = new Rect(	sWH + 90.0f*xMod, 
													sHH + yOffset*yMod, 
													Option_Sound_Off.TexturePosition.width*xMod, 
													Option_Sound_Off.TexturePosition.height*yMod);
		// The thin 4 by 18 divider sits at +75, between On (+5) and Off (+90), and 10 units lower
		// than the text.
		Option_Sound_Bar.ScreenPosition = new Rect(	sWH + 75.0f*xMod, 
													sHH + (yOffset+10.0f)*yMod, 
													4.0f*xMod, 
													18.0f*yMod);
		


		yOffset = 85.0f;

		Option_Music_Text.ScreenPosition = new Rect(	sWH - (Option_Music_Text.TexturePosition.width*0.5f+100.0f)*xMod, 
														sHH + yOffset*yMod, 
														Option_Music_Text.TexturePosition.width*xMod, 
														Option_Music_Text.TexturePosition.height*yMod);
	
		Option_Music_On.ScreenPosition = new Rect(	sWH + 5.0f*xMod, 
													sHH + yOffset*yMod, 
													Option_Music_On.TexturePosition.width*xMod, 
													Option_Music_On.TexturePosition.height*yMod);
		Option_Music_Off.ScreenPosition = new Rect(	sWH + 90.0f*xMod, 
													sHH + yOffset*yMod, 
													Option_Music_Off.TexturePosition.width*xMod, 
													Option_Music_Off.TexturePosition.height*yMod);
		Option_Music_Bar.ScreenPosition = new Rect(	sWH + 75.0f*xMod, 
													sHH + (yOffset+10.0f)*yMod, 
													4.0f*xMod, 
													18.0f*yMod);
		
	}
	
	/// <summary>
	/// Shows the active choice of each setting at full alpha and the other at 0.3. It also moves
	/// the selector frame, so it relies on Redraw having placed the pictures.
	/// </summary>
	public static void UpdateButtonAlphas()
	{
		if(CritterEscape.Setting_MusicEnabled)
		{
			Option_Music_On.Alpha = 1.0f;
			Option_Music_Off.Alpha = 0.3f;
		}
		else
		{
			Option_Music_On.Alpha = 0.3f;
			Option_Music_Off.Alpha = 1.0f;
		}

		// IsMuted has the opposite sense to the music flag: false means sound is on.
		if(CritterEscape.IsMuted == false)
		{
			Option_Sound_On.Alpha = 1.0f;
			Option_Sound_Off.Alpha = 0.3f;
		}
		else
		{
			Option_Sound_On.Alpha = 0.3f;
			Option_Sound_Off.Alpha = 1.0f;
		}
		
		// Any scheme other than JoystickFixed puts the frame on the line-drawing picture.
		if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed)
		{
			SetControl_Selected.ScreenPosition = new Rect(SetControl_DPad.ScreenPosition.x-3.0f*GUIAtlas.AspectMod.x,SetControl_DPad.ScreenPosition.y,SetControl_DPad.ScreenPosition.width,SetControl_DPad.ScreenPosition.height);
		}
		else
		{
			SetControl_Selected.ScreenPosition = new Rect(SetControl_Line.ScreenPosition.x-3.0f*GUIAtlas.AspectMod.x,SetControl_Line.ScreenPosition.y,SetControl_Line.ScreenPosition.width,SetControl_Line.ScreenPosition.height);
		}
	}
	
	public static void Close()
	{
		// Reports the seconds since Setup under a fixed event name.
		CritterEscape.TrackEvent("Time Logged In Options Menu",(Time.time-TimeStarted),true);
	}

	///////////////////Behavior
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	/// <summary>
	/// These two flags hold the button state of the previous and current frame; DoClick compares
	/// them to find press and release edges.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	void Awake()
	{
		// The coroutine loops for the life of this component unless it is stopped.
		StartCoroutine(CoroutineUpdate());
	}
	
	private IEnumerator CoroutineUpdate()
	{
		// Will continue updating until stopped
		while(true)
		{
			// Waiting for the end of the frame runs DoUpdate once per frame, after rendering.
			yield return new WaitForEndOfFrame();
			DoUpdate();
		}
	}
	
	private void DoUpdate()
	{
		// This prevents leaving the title screen
		// and landing in a neutral state
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Returns before the mouse state is stored, so mouseDownLastFrame keeps its earlier
			// value for that frame.
			CritterEscape.DisplayMenu("StartMenu");
			return;
		}

		if(Input.GetKeyDown(KeyCode.Mouse2))
		{
			// A middle-button press skips the frame entirely, including the edge bookkeeping, so
			// the next frame compares against the state from two frames back.
			return;
		}
		
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		
		DoClick();
		
		mouseDownLastFrame = mouseDownThisFrame;
	}
	
	public void DoClick()
	{
		float mX = Input.mousePosition.x;
		// Input.mousePosition has its origin at the bottom left, but sprite rects use the top
		// left, so y is flipped. With a screen height of 768, a mouse y of 700 becomes 68, near
		// the top.
		float mY = Screen.height - Input.mousePosition.y;
		
		//Down mouse event
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(mX,mY);
		}
		
		//Up mouse event
		if(mouseDownLastFrame && !mouseDownThisFrame)
		{
			float xMod = GUIAtlas.AspectMod.x;
			float yMod = GUIAtlas.AspectMod.y;
			mouseUp = new Vector2(mX,mY);
			
			//Menus
			if(BackButton.ScreenPosition.Contains(mouseDown))
			{
				if(BackButton.ScreenPosition.Contains(mouseUp))
				{
					// Starts the animated exit and returns without waiting; the menu switch
					// happens 0.4 seconds later inside BackHit.
					StartCoroutine("BackHit");
					return;
				}
			}
			
			if(SetControl_DPad.ScreenPosition.Contains(mouseDown))
			{
				if(SetControl_DPad.ScreenPosition.Contains(mouseUp))
				{
					// On this screen a scheme takes effect at once, with no animation or sound,
					// and the screen stays open.
					CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
					UpdateButtonAlphas();
					return;
				}
			}
			
			if(SetControl_Line.ScreenPosition.Contains(mouseDown))
			{
				if(SetControl_Line.ScreenPosition.Contains(mouseUp))
				{
					CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
					UpdateButtonAlphas();
					return;
				}
			}
			
			//Controls
			Rect rectOnSound = new Rect(Option_Sound_On.ScreenPosition.x-20.0f*xMod,Option_Sound_On.ScreenPosition.y-20.0f*yMod,Option_Sound_On.ScreenPosition.width+40.0f*xMod,Option_Sound_On.ScreenPosition.height+40.0f*yMod);
			Rect rectOffSound = new Rect(Option_Sound_Off.ScreenPosition.x-20.0f*xMod,Option_Sound_Off.ScreenPosition.y-20.0f*yMod,Option_Sound_Off.ScreenPosition.width+40.0f*xMod,Option_Sound_Off.ScreenPosition.height+40.0f*yMod);
			
			if(rectOnSound.Contains(mouseDown))
			{
				if(rectOnSound.Contains(mouseUp))
				{
					ToggleSound(true);
					return;
				}
			}
			
			if(rectOffSound.Contains(mouseDown))
			{
				if(rectOffSound.Contains(mouseUp))
				{
					ToggleSound(false);
					return;
				}
			}
			
			Rect rectOnMusic = new Rect(Option_Music_On.ScreenPosition.x-20.0f*xMod,Option_Music_On.ScreenPosition.y-20.0f*yMod,Option_Music_On.ScreenPosition.width+40.0f*xMod,Option_Music_On.ScreenPosition.height+40.0f*yMod);
			Rect rectOffMusic = new Rect(Option_Music_Off.ScreenPosition.x-20.0f*xMod,Option_Music_Off.ScreenPosition.y-20.0f*yMod,Option_Music_Off.ScreenPosition.width+40.0f*xMod,Option_Music_Off.ScreenPosition.height+40.0f*yMod);
			
			if(rectOnMusic.Contains(mouseDown))
			{
				if(rectOnMusic.Contains(mouseUp))
				{
					ToggleMusic(true);
					return;
				}
			}
			
			if(rectOffMusic.Contains(mouseDown))
			{
				if(rectOffMusic.Contains(mouseUp))
				{
				 	ToggleMusic(false);
					return;
				}
			}
		}
	}
	
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(BackButton,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1.0f,0.0f,0.0f),new Vector3(1.0f,0.0f,0.0f),2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick,new Vector3(0.0f,0.0f,0.0f));
		// The pause lets the thump animation and click sound play before StartMenu replaces this
		// screen.
		yield return new WaitForSeconds(0.4f);
		CritterEscape.DisplayMenu("StartMenu");
	}
	
	/// <summary>
	/// Muting sets the global listener volume, which silences every source. Unmuting restores the
	/// start menu music source only when music is enabled, so turning sound back on does not bring
	/// back music the player switched off.
	/// </summary>
	public static void ToggleSound(bool val)
	{
		if(val)
		{
			CritterEscape.IsMuted = false;
			AudioListener.volume = 1.0f;

			if(CritterEscape.Setting_MusicEnabled)
			{
				// GameObject.Find returns null when no object of that name exists, so this screen
				// also works without the start menu controller.
				GameObject go = GameObject.Find("StartMenuController");
				if(go != null)
				{
					go.audio.volume = 1.0f;
				}
			}
		}
		else
		{
			CritterEscape.IsMuted = true;
			AudioListener.volume = 0.0f;
		}
		
		UpdateButtonAlphas();
	}
	
	public static void ToggleMusic(bool val)
	{
		// This sets the music source volume without checking IsMuted. While muted, the listener
		// volume of 0 still keeps the music silent.
		CritterEscape.Setting_MusicEnabled = val;

		//Find start menu
		GameObject go = GameObject.Find("StartMenuController");
		if(go != null)
		{
			if(val)
			{
				go.audio.volume = 1.0f;
			}
			else
			{
				go.audio.volume = 0.0f;
			}
		}
		
		// Refreshes the On/Off alphas so the new music state shows at once.
		UpdateButtonAlphas();
	}
}
