/*
 * Lays out a string as a row of glyph sprites on one layer. SetText looks up each character in
 * FontMap and resizes Glyphs to match, removing from the end or pushing new sprites. It then
 * measures the text and reapplies the stored Position. SetPosition places glyphs left to right,
 * adding kerning and applying the aspect factors. Alpha and scale can be set at once or animated
 * per glyph, and new glyphs take the stored values.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextLabel
{
	public int Layer;
	public Material FontMaterial;
	public Dictionary<char, Rect> FontMap;
	public float Kerning = 0f;
	public float TotalWidth = 0f;
	public float TotalHeight = 0f;
	public Rect Position;
	public float Alpha = 1f;
	public float Scale = 1f;
	public List<Sprite> Glyphs = new List<Sprite>();

	public TextLabel(int layer, Material fontMaterial, Dictionary<char, Rect> fontMap)
	{
		Layer = layer;
		FontMaterial = fontMaterial;
		FontMap = fontMap;
	}

	public void SetText(string text)
	{
		List<Rect> glyphRects = new List<Rect>();
		foreach (char c in text)
		{
			Rect glyphRect;
			// Characters missing from the map, or all of them when FontMap is null, are dropped
			// rather than drawn blank.
			if (FontMap != null && FontMap.TryGetValue(c, out glyphRect))
			{
				glyphRects.Add(glyphRect);
			}
		}

		// Existing sprites are reused, so a text change only adds or removes the difference in
		// count.
		while (Glyphs.Count > glyphRects.Count)
		{
			SpriteCollection.Remove(Layer, Glyphs[Glyphs.Count - 1]);
			Glyphs.RemoveAt(Glyphs.Count - 1);
		}
		while (Glyphs.Count < glyphRects.Count)
		{
			Sprite glyph = new Sprite(FontMaterial);
			glyph.Alpha = Alpha;
			glyph.Scale = Scale;
			SpriteCollection.PushBack(Layer, glyph);
			Glyphs.Add(glyph);
		}

		TotalWidth = 0f;
		TotalHeight = 0f;
		for (int i = 0; i < Glyphs.Count; i++)
		{
			Glyphs[i].RenderMaterial = FontMaterial;
			Glyphs[i].TexturePosition = glyphRects[i];
			// Totals are in unscaled atlas units, and height is the tallest glyph. Glyphs 10 and
			// 12 wide with kerning 2 give 24; on screen that is 24 times xMod.
			TotalWidth += glyphRects[i].width;
			if (i > 0)
			{
				TotalWidth += Kerning;
			}
			if (glyphRects[i].height > TotalHeight)
			{
				TotalHeight = glyphRects[i].height;
			}
		}

		SetPosition(Position);
	}

	public void SetPosition(Rect position)
	{
		Position = position;

		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;
		float x = position.x;
		foreach (Sprite glyph in Glyphs)
		{
			// All glyphs share the top y, so shorter glyphs line up along the top edge.
			glyph.ScreenPosition = new Rect(x, position.y, glyph.TexturePosition.width * xMod, glyph.TexturePosition.height * yMod);
			x += (glyph.TexturePosition.width + Kerning) * xMod;
		}
	}

	public void SetAlpha(float alpha)
	{
		Alpha = alpha;
		foreach (Sprite glyph in Glyphs)
		{
			glyph.Alpha = alpha;
		}
	}

	/// <summary>
	/// Each glyph scales about its own centre, so the gaps between glyphs stay as laid out.
	/// </summary>
	public void SetScale(float scale)
	{
		Scale = scale;
		foreach (Sprite glyph in Glyphs)
		{
			glyph.Scale = scale;
		}
	}

	public void AnimateAlpha(float alpha, float seconds, SelrolinGUIInterpolation.InterpolationTypes interpolationType)
	{
		// The stored alpha is set to the target at once, so glyphs created later start at the end
		// value; each existing glyph animates from its own current alpha.
		Alpha = alpha;
		foreach (Sprite glyph in Glyphs)
		{
			SelrolinGUIInterpolation.InterpolateGUI(glyph, SelrolinGUIInterpolation.ModTypes.ALPHA, interpolationType, new Vector3(glyph.Alpha, 0f, 0f), new Vector3(alpha, 0f, 0f), seconds);
		}
	}

	public void AnimateScale(float scale, float seconds, SelrolinGUIInterpolation.InterpolationTypes interpolationType)
	{
		Scale = scale;
		foreach (Sprite glyph in Glyphs)
		{
			SelrolinGUIInterpolation.InterpolateGUI(glyph, SelrolinGUIInterpolation.ModTypes.SCALE, interpolationType, new Vector3(glyph.Scale, 0f, 0f), new Vector3(scale, 0f, 0f), seconds);
		}
	}
}
