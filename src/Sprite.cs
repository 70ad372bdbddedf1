/*
 * Plain data for one 2D quad: material, atlas rectangle, screen rectangle, alpha and scale.
 */
using UnityEngine;

public class Sprite
{
	public Material RenderMaterial;
	public Rect TexturePosition;
	public Rect ScreenPosition;
	public float Alpha = 1f;
	public float Scale = 1f;

	public Sprite(Material material)
	{
		RenderMaterial = material;
	}

	public bool IsVisible()
	{
		// Hidden when fully transparent, scaled to zero or of zero size.
		return Alpha > 0f && Scale > 0f && ScreenPosition.width != 0f && ScreenPosition.height != 0f;
	}

	public Rect DrawnPosition()
	{
		// Scale keeps the centre fixed: a rect 100 wide at x 0 with scale 0.5 is drawn 50 wide at
		// x 25.
		float width = ScreenPosition.width * Scale;
		float height = ScreenPosition.height * Scale;
		return new Rect(ScreenPosition.x + (ScreenPosition.width - width) * 0.5f, ScreenPosition.y + (ScreenPosition.height - height) * 0.5f, width, height);
	}
}
