using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// First-play screen that asks the player to pick touch controls. All sprites and panels are
/// static, so only one instance of this screen can be laid out at a time, and Setup must run before
/// Redraw, UpdateSelector or any input handling touches them.
/// </summary>
public class SelectController : MonoBehaviour
{
	public static Sprite Modal;
	public static Sprite SetControl_Text;
	public static Sprite SetControl_Selected;
	public static Sprite SetControl_DPad;
	public static Sprite SetControl_Line;
	public static GUIPanel Panel;
	public static GUIPanel Panel2;
	public static float TimeStarted;
	public static bool ControlSelectionActive = false;
	
	public static Sprite BG = null;

	/// <summary>
	/// Builds every sprite on a new layer and returns that layer's id. It also marks the selection
	/// as shown, so the caller can tell the prompt has already been offered.
	/// </summary>
	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();
		
		Material BGMat = Resources.Load("GUI/Materials/Backgrounds/mStartMenuBG") as Material;
		Material TitleMat = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		Material HelpMat = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHelpAtlas_"+CritterEscape.CurrentLanguage) as Material;
		
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;

		// Sprites are pushed in back-to-front order: background, dimming modal, panels, then text
		// and pictures. Reordering these pushes changes what draws over what.
		BG = new Sprite(BGMat);
		SpriteCollection.PushBack(layer,BG);
		BG.TexturePosition = new Rect(0.0f,0.0f,1024.0f,1024.0f);
		Modal = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,Modal);
		Modal.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
		Modal.Alpha = 0.85f;
		
		Panel = new GUIPanel(layer,TitleMat, GUIAtlas.TitleAtlas_9SLICE_Standard );
		Panel.SetSize(new Vector2(700.0f*xMod, 300.0f*yMod));
		Panel.SetAlpha(1.0f);
		
		Panel2 = new GUIPanel(layer,TitleMat, GUIAtlas.TitleAtlas_9SLICE_Dimmer );
		Panel2.SetSize(new Vector2(674.0f*xMod, 272.0f*yMod));
		Panel2.SetAlpha(1.0f);
		
		SetControl_Text = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,SetControl_Text);
		SetControl_Text.TexturePosition = GUIAtlas.TitleAtlas_TEXT_ChooseControlScheme;

		SetControl_DPad = new Sprite(HelpMat);
		SpriteCollection.PushBack(layer,SetControl_DPad);
		SetControl_DPad.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_DPadControlPicture;

		SetControl_Line = new Sprite(HelpMat);
		SpriteCollection.PushBack(layer,SetControl_Line);
		SetControl_Line.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_LineControlPicture;
		
		// The selector frame is pushed last so it draws over whichever control picture it is
		// framing.
		SetControl_Selected = new Sprite(HelpMat);
		SpriteCollection.PushBack(layer,SetControl_Selected);
		SetControl_Selected.TexturePosition = GUIAtlas.HelpAtlas_GRAPHIC_ControlSelector;

		TimeStarted = Time.time;
		// Redraw must run before UpdateSelector, because the selector copies the picture rects
		// that Redraw computes. This screen does not position the selector here, so the selector
		// sits at its default rect until a scheme is picked.
		Redraw(Screen.width,Screen.height);

		CritterEscape.HasShownControlSelection = true;

		ControlSelectionActive = true;
		
		return layer;
	}
	
	/// <summary>
	/// Lays out every sprite from the screen centre, with pixel offsets scaled by the atlas aspect
	/// factors. Call it again when the screen size changes.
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

		// The outer panel sits 7 units below centre and the inner dimmer sits 5 units below
		// centre. The inner one is 26 by 28 units smaller, so a border of the outer panel shows
		// around it.
		Panel.SetPosition(new Vector2(sWH,sHH+(7.0f*yMod)));
		Panel2.SetPosition(new Vector2(sWH,sHH+(5.0f*yMod)));

		SetControl_Text.ScreenPosition = new Rect(	sWH - (SetControl_Text.TexturePosition.width*0.5f*xMod), 
													sHH - ((SetControl_Text.TexturePosition.height*0.5f+75.0f)*yMod), 
													SetControl_Text.TexturePosition.width*xMod, 
													SetControl_Text.TexturePosition.height*yMod);
	
		// The two pictures straddle the centre with a 20 unit gap on each side. The pad picture
		// ends 20 units left of centre and the line picture starts 20 units right of it.
		SetControl_DPad.ScreenPosition = new Rect(	sWH - (SetControl_DPad.TexturePosition.width+20.0f)*xMod, 
													sHH - (SetControl_DPad.TexturePosition.height*0.5f-45.0f)*yMod, 
													SetControl_DPad.TexturePosition.width*xMod, 
													SetControl_DPad.TexturePosition.height*yMod);
		SetControl_Line.ScreenPosition = new Rect(	sWH + 20.0f*xMod, 
													sHH - (SetControl_Line.TexturePosition.height*0.5f-45.0f)*yMod, 
													SetControl_Line.TexturePosition.width*xMod, 
													SetControl_Line.TexturePosition.height*yMod);
	}
	
	/// <summary>
	/// Moves the selector frame onto the current scheme's picture, shifted 3 units left.
	/// </summary>
	public static void UpdateSelector()
	{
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
		ControlSelectionActive = false;
	}

	///////////////////Behavior
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	protected bool isTapped = false;
	
	void Awake()
	{
		StartCoroutine(CoroutineUpdate());
	}
	
	/// <summary>
	/// Waiting for end of frame means input is read after the frame's rendering. The loop runs
	/// until the component is stopped or destroyed.
	/// </summary>
	private IEnumerator CoroutineUpdate()
	{
		// Will continue updating until stopped
		while(true)
		{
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
			CritterEscape.DisplayMenu("StartMenu");
			return;
		}

		// A middle-button press skips the whole frame. That frame's button state is not recorded,
		// so an edge can be detected one frame late.
		if(Input.GetKeyDown(KeyCode.Mouse2))
		{
			return;
		}
		
		// Only the left button is sampled once per frame. A press and release inside a single
		// frame produce no click.
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		
		DoClick();
		
		mouseDownLastFrame = mouseDownThisFrame;
	}
	
	public void DoClick()
	{
		float mX = Input.mousePosition.x;
		// Input uses bottom-left origin, while sprite rects use top-left origin, so y is flipped
		// before hit testing.
		float mY = Screen.height - Input.mousePosition.y;
		
		//Down mouse event
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(mX,mY);
		}
		
		//Up mouse event
		if(mouseDownLastFrame && !mouseDownThisFrame && !isTapped)
		{
			mouseUp = new Vector2(mX,mY);
			
			//Menus
			if(SetControl_DPad.ScreenPosition.Contains(mouseDown))
			{
				if(SetControl_DPad.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine(SetScheme(CritterEscape.ControlSchemes.JoystickFixed));
					return;
				}
			}
			
			if(SetControl_Line.ScreenPosition.Contains(mouseDown))
			{
				if(SetControl_Line.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine(SetScheme(CritterEscape.ControlSchemes.PathDrawing));
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Applies the chosen scheme, plays feedback, then after 0.4 seconds hands over to the level
	/// intro.
	/// </summary>
	private IEnumerator SetScheme(CritterEscape.ControlSchemes scheme)
	{
		isTapped = true;
		if(scheme == CritterEscape.ControlSchemes.JoystickFixed)
		{
			// The thump animation runs on the picture that was actually tapped.
			SelrolinGUIInterpolation.InterpolateGUI(SetControl_DPad,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1.0f,0.0f,0.0f),new Vector3(1.0f,0.0f,0.0f),2.0f);
		}
		else
		{
			SelrolinGUIInterpolation.InterpolateGUI(SetControl_Line,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1.0f,0.0f,0.0f),new Vector3(1.0f,0.0f,0.0f),2.0f);
		}

		CritterEscape.ControlScheme = scheme;
		CritterEscape.PlaySound(CritterEscape.sClick,new Vector3(0.0f,0.0f,0.0f));
		UpdateSelector();

		// The delay lets the thump and click play out before the menu is replaced. isTapped keeps
		// further taps during this wait from starting a second coroutine.
		yield return new WaitForSeconds(0.4f);

		CritterEscape.ActiveLevelScript.SendMessage("OnLevelLoad", SendMessageOptions.DontRequireReceiver);
		CritterEscape.DisplayMenu("PrologueHUD");
	}
}
