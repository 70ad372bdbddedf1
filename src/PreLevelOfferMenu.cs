using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Offer screen shown before a level. Continue loads the current level; Escape goes back to the
/// level select (chapter select in the prologue).
/// </summary>
public class PreLevelOfferMenu : MonoBehaviour
{
	public static Sprite BG;
	public static Sprite ContinueButton;

	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();

		Material LoadingGraphicsMat = Resources.Load("GUI/Materials/Generic/mLoadingGraphicsAtlas") as Material;

		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		float sW = Screen.width;
		float sH = Screen.height;
		float sWH = sW * 0.5f;
		float sHH = sH * 0.5f;

		BG = new Sprite(LoadingGraphicsMat);
		SpriteCollection.PushBack(layer,BG);
		BG.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlackSpace;
		BG.ScreenPosition = new Rect(0.0f,0.0f,sW,sH);

		ContinueButton = new Sprite(LoadingGraphicsMat);
		SpriteCollection.PushBack(layer,ContinueButton);
		ContinueButton.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_ContinueButton;
		ContinueButton.ScreenPosition = new Rect(	sWH - ContinueButton.TexturePosition.width*xMod*0.5f, 
													sHH + 60.0f*yMod, 
													ContinueButton.TexturePosition.width*xMod, 
													ContinueButton.TexturePosition.height*yMod);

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
	protected bool isContinuing = false;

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
		// Once continue is tapped the level load is on its way, so input is ignored.
		if(isContinuing)
		{
			return;
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(CritterEscape.CurrentChapter == 0)
			{
				CritterEscape.ReturnToChapterSelect();
			}
			else
			{
				CritterEscape.ReturnToLevelSelect();
			}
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

			if(ContinueButton.ScreenPosition.Contains(mouseDown))
			{
				if(ContinueButton.ScreenPosition.Contains(mouseUp))
				{
					isContinuing = true;
					StartCoroutine("ContinueHit");
					return;
				}
			}
		}
	}

	private IEnumerator ContinueHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ContinueButton,SelrolinGUIInterpolation.ModTypes.SCALE,SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP,new Vector3(1.0f,0.0f,0.0f),new Vector3(1.0f,0.0f,0.0f),2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick,new Vector3(0.0f,0.0f,0.0f));
		yield return new WaitForSeconds(0.4f);
		CritterEscape.LoadLevel(CritterEscape.CurrentLevel);
	}
}
