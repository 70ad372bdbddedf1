using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Loading overlay: a black background with the loading text centred on it. It takes no input.
/// </summary>
public class LoadingScreen_TorlaNex : MonoBehaviour
{
	public static Sprite LoadingBG;
	public static Sprite Loading;

	public static int Setup()
	{
		int layer = SpriteCollection.AddLayer();

		Material LoadingTextMat = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mLoadingTextAtlas_"+CritterEscape.CurrentLanguage) as Material;
		Material LoadingGraphicsMat = Resources.Load("GUI/Materials/Generic/mLoadingGraphicsAtlas") as Material;

		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		float sW = Screen.width;
		float sH = Screen.height;

		LoadingBG = new Sprite(LoadingGraphicsMat);
		SpriteCollection.PushBack(layer,LoadingBG);
		LoadingBG.TexturePosition = GUIAtlas.LoadingGraphicsAtlas_GRAPHIC_BlackSpace;
		LoadingBG.ScreenPosition = new Rect(0.0f,0.0f,sW,sH);

		Loading = new Sprite(LoadingTextMat);
		SpriteCollection.PushBack(layer,Loading);
		Loading.TexturePosition = GUIAtlas.LoadingTextAtlas_TEXT_WhiteStrokedLoading;
		Loading.ScreenPosition = new Rect(	sW*0.5f - Loading.TexturePosition.width*xMod*0.5f, 
											sH*0.5f - Loading.TexturePosition.height*yMod*0.5f, 
											Loading.TexturePosition.width*xMod, 
											Loading.TexturePosition.height*yMod);

		return layer;
	}

	public static void Close()
	{
	}
}
