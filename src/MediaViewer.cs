using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Viewer for a piece of media on a black backdrop. Back or Escape returns to the start menu.
/// </summary>
public class MediaViewer : MonoBehaviour
{
	public static Sprite BG;
	public static Sprite BackButton;

	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();

		Material TitleMat = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;

		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		float sW = Screen.width;
		float sH = Screen.height;

		BG = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,BG);
		BG.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
		BG.ScreenPosition = new Rect(0.0f,0.0f,sW,sH);

		BackButton = new Sprite(TitleMat);
		SpriteCollection.PushBack(layer,BackButton);
		BackButton.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;
		BackButton.ScreenPosition = new Rect(	(70.0f-BackButton.TexturePosition.width*0.5f)*xMod, 
												sH - (70.0f+BackButton.TexturePosition.height*0.5f)*yMod, 
												BackButton.TexturePosition.width*xMod, 
												BackButton.TexturePosition.height*yMod);

		return layer;
	}

	public static void Close()
	{
	}

	///////////////////Behavior
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;

	void Awake()
	{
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
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CritterEscape.DisplayMenu("StartMenu");
			return;
		}

		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);

		DoClick();

		mouseDownLastFrame = mouseDownThisFrame;
	}

	public void DoClick()
	{
		float mX = Input.mousePosition.x;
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

			if(BackButton.ScreenPosition.Contains(mouseDown))
			{
				if(BackButton.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine("BackHit");
					return;
				}
			}
		}
	}

	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(BackButton,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1.0f,0.0f,0.0f),new Vector3(1.0f,0.0f,0.0f),2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick,new Vector3(0.0f,0.0f,0.0f));
		yield return new WaitForSeconds(0.4f);
		CritterEscape.DisplayMenu("StartMenu");
	}
}
