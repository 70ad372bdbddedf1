/*
 * Setup builds a new layer with the background, back button and buy button, placed using the atlas
 * aspect factors, and returns the layer number. The component polls input after every frame. A
 * click counts only when both press and release fall inside the same button. Back pulses the
 * button, plays a click, waits 0.4 real seconds and then leaves. Buy pulses, plays a click and
 * starts a purchase.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Store screen. Back or Escape returns to the menu whose flag was set before opening it (pause
/// menu, level select or customization), else to the start menu.
/// </summary>
public class StoreMenu : MonoBehaviour
{
	public static bool ReturnToPauseMenu = false;
	public static bool ReturnToLevelSelectMenu = false;
	public static bool ReturnToCustomizationMenu = false;
	public static Sprite BG;
	public static Sprite BackButton;
	public static Sprite BuyButton;

	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();

		Material BGMat = Resources.Load("GUI/Materials/Backgrounds/mStoreBG") as Material;
		// The title and HUD atlases are loaded from a folder and file name that both end in
		// CurrentLanguage.
		Material TitleMat = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;

		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		float sW = Screen.width;
		float sH = Screen.height;

		BG = new Sprite(BGMat);
		SpriteCollection.PushBack(layer,BG);
		BG.TexturePosition = new Rect(0.0f,0.0f,1024.0f,1024.0f);
		BG.ScreenPosition = new Rect(0.0f,0.0f,sW,sH);

		BackButton = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,BackButton);
		BackButton.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;
		// The back button is centred 70 units in from the left and bottom, with the aspect factors
		// applied to offset and size. With xMod 1 and an image 100 wide, x is 20.
		BackButton.ScreenPosition = new Rect(	(70.0f-BackButton.TexturePosition.width*0.5f)*xMod, 
												sH - (70.0f+BackButton.TexturePosition.height*0.5f)*yMod, 
												BackButton.TexturePosition.width*xMod, 
												BackButton.TexturePosition.height*yMod);

		Material HUDMat = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		BuyButton = new Sprite(HUDMat);
		SpriteCollection.PushBack(layer,BuyButton);
		BuyButton.TexturePosition = GUIAtlas.HUDAtlas_TEXT_BuyMoreNowButton;
		// The buy button is centred on the screen at its scaled size.
		BuyButton.ScreenPosition = new Rect(	(sW - BuyButton.TexturePosition.width*xMod)*0.5f, 
												(sH - BuyButton.TexturePosition.height*yMod)*0.5f, 
												BuyButton.TexturePosition.width*xMod, 
												BuyButton.TexturePosition.height*yMod);

		return layer;
	}

	public static void Close()
	{
	}

	/// <summary>
	/// The menu to go back to. All return flags are cleared, so the next visit starts clean.
	/// </summary>
	private static string ReturnMenu()
	{
		string menu = "StartMenu";
		if(ReturnToPauseMenu)
		{
			menu = "PauseMenu";
		}
		else if(ReturnToLevelSelectMenu)
		{
			menu = "LevelSelect";
		}
		else if(ReturnToCustomizationMenu)
		{
			menu = "CustomizationMenu";
		}
		ReturnToPauseMenu = false;
		ReturnToLevelSelectMenu = false;
		ReturnToCustomizationMenu = false;
		return menu;
	}

	///////////////////Behavior
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	/// <summary>
	/// Edge flags: a press is a change from up to down between frames, and a release is the
	/// reverse.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;

	void Awake()
	{
		// Started in Awake, so input is polled for as long as this component lives.
		StartCoroutine(CoroutineUpdate());
	}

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
		// Escape wins over clicks and skips click handling for that frame.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CritterEscape.DisplayMenu(ReturnMenu());
			return;
		}

		// mouseDownLastFrame is updated only after DoClick, so DoClick compares the previous frame
		// with the current one.
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);

		DoClick();

		mouseDownLastFrame = mouseDownThisFrame;
	}

	public void DoClick()
	{
		float mX = Input.mousePosition.x;
		// Input y grows upward; flipping it matches ScreenPosition, whose y runs down from the
		// top.
		float mY = Screen.height - Input.mousePosition.y;

		//Down mouse event
		if(!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(mX,mY);
		}

		//Up mouse event
		if(mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(mX,mY);

			// Press and release must both be inside the button, so dragging off it cancels the
			// click. The early return lets one release trigger at most one button.
			if(BackButton.ScreenPosition.Contains(mouseDown))
			{
				if(BackButton.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine("BackHit");
					return;
				}
			}

			if(BuyButton.ScreenPosition.Contains(mouseDown))
			{
				if(BuyButton.ScreenPosition.Contains(mouseUp))
				{
					// From and To both 1 with SHORTTHUMP gives a 0.4-second pulse up to scale 1.2
					// and back. The store stays open after a purchase starts.
					SelrolinGUIInterpolation.InterpolateGUI(BuyButton,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1.0f,0.0f,0.0f),new Vector3(1.0f,0.0f,0.0f),2.0f);
					CritterEscape.PlaySound(CritterEscape.sClick,new Vector3(0.0f,0.0f,0.0f));
					xmStoreSDK.instance.Buy("Crystal1");
				}
			}
		}
	}

	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(BackButton,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1.0f,0.0f,0.0f),new Vector3(1.0f,0.0f,0.0f),2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick,new Vector3(0.0f,0.0f,0.0f));
		float startTime = Time.realtimeSinceStartup;
		// Real time is used, so the wait ignores time scale. Its 0.4 seconds match the short
		// pulse, so the pulse ends before the menu changes.
		while(Time.realtimeSinceStartup - startTime < 0.4f)
		{
			yield return null;
		}
		CritterEscape.DisplayMenu(ReturnMenu());
	}
}
