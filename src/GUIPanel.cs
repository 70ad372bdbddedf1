/*
 * Builds a nine-slice panel: one sprite per slice name, each cut from the atlas rectangle given
 * for that name and added to one layer. Layout keeps the corner pieces at their atlas size scaled
 * by GUIAtlas.AspectMod and stretches the middle row and column to fill Size, centred on Position.
 * SetSize and SetPosition store the value and then re-run Layout. The Animate methods set the
 * stored Alpha or Position to the end value at once and hand each piece a tween through
 * SelrolinGUIInterpolation.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIPanel
{
	/// <summary>
	/// The names run row by row, top to bottom, so Layout can take index i as column i % 3 and row
	/// i / 3.
	/// </summary>
	public static readonly string[] SliceNames = { "TL", "TC", "TR", "CL", "CC", "CR", "BL", "BC", "BR" };

	public int Layer;
	public Dictionary<string, Rect> Slices;
	public Dictionary<string, Sprite> Pieces = new Dictionary<string, Sprite>();
	public Vector2 Size;
	public Vector2 Position;
	public float Alpha = 1f;

	/// <summary>
	/// The slices map must hold every name in SliceNames, or indexing it throws
	/// KeyNotFoundException; pieces get no screen rectangle until Layout runs.
	/// </summary>
	public GUIPanel(int layer, Material material, Dictionary<string, Rect> slices)
	{
		Layer = layer;
		Slices = slices;
		foreach (string sliceName in SliceNames)
		{
			Sprite piece = new Sprite(material);
			piece.TexturePosition = slices[sliceName];
			SpriteCollection.PushBack(layer, piece);
			Pieces[sliceName] = piece;
		}
	}

	public void SetSize(Vector2 size)
	{
		Size = size;
		Layout();
	}

	public void SetPosition(Vector2 position)
	{
		Position = position;
		Layout();
	}

	public void Layout()
	{
		float xMod = GUIAtlas.AspectMod.x;
		float yMod = GUIAtlas.AspectMod.y;

		// For example, Position (400,300) and Size (200,100) give left 300 and top 250.
		float left = Position.x - Size.x * 0.5f;
		float top = Position.y - Size.y * 0.5f;
		// Only TL, TR and BL set the border sizes; the atlas sizes of the other slices are
		// ignored.
		float leftWidth = Slices["TL"].width * xMod;
		float rightWidth = Slices["TR"].width * xMod;
		float topHeight = Slices["TL"].height * yMod;
		float bottomHeight = Slices["BL"].height * yMod;
		float centreWidth = Size.x - leftWidth - rightWidth;
		float centreHeight = Size.y - topHeight - bottomHeight;

		// With left 300, Size.x 200 and borders of 20, xs is 300, 320, 480 and widths is 20, 160,
		// 20.
		float[] xs = { left, left + leftWidth, left + Size.x - rightWidth };
		float[] widths = { leftWidth, centreWidth, rightWidth };
		float[] ys = { top, top + topHeight, top + Size.y - bottomHeight };
		float[] heights = { topHeight, centreHeight, bottomHeight };

		for (int i = 0; i < SliceNames.Length; i++)
		{
			int column = i % 3;
			int row = i / 3;
			Pieces[SliceNames[i]].ScreenPosition = new Rect(xs[column], ys[row], widths[column], heights[row]);
		}
	}

	public void SetAlpha(float alpha)
	{
		Alpha = alpha;
		foreach (Sprite piece in Pieces.Values)
		{
			piece.Alpha = alpha;
		}
	}

	public void AnimateAlpha(float alpha, float seconds, SelrolinGUIInterpolation.InterpolationTypes interpolationType)
	{
		Alpha = alpha;
		foreach (Sprite piece in Pieces.Values)
		{
			SelrolinGUIInterpolation.InterpolateGUI(piece, SelrolinGUIInterpolation.ModTypes.ALPHA, interpolationType, new Vector3(piece.Alpha, 0f, 0f), new Vector3(alpha, 0f, 0f), seconds);
		}
	}

	public void AnimatePosition(Vector3 offset, float seconds, SelrolinGUIInterpolation.InterpolationTypes interpolationType)
	{
		// The pieces tween from zero to offset while the stored Position jumps straight to its end
		// value.
		Position = new Vector2(Position.x + offset.x, Position.y + offset.y);
		foreach (Sprite piece in Pieces.Values)
		{
			SelrolinGUIInterpolation.InterpolateGUI(piece, SelrolinGUIInterpolation.ModTypes.POSITION, interpolationType, Vector3.zero, offset, seconds);
		}
	}
}
