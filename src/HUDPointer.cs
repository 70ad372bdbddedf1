/*
 * Keeps a pointer sprite centred on Target but clamped fully on screen; Clear removes it from
 * Layer.
 */
using UnityEngine;

public class HUDPointer
{
	public int Layer;
	public Sprite Pointer;
	public Vector2 Target;

	public void UpdatePosition()
	{
		if (Pointer == null)
		{
			return;
		}
		float width = Pointer.ScreenPosition.width;
		float height = Pointer.ScreenPosition.height;
		// Target.x 10 with width 64 gives x 0.
		float x = Mathf.Clamp(Target.x - width * 0.5f, 0f, Screen.width - width);
		float y = Mathf.Clamp(Target.y - height * 0.5f, 0f, Screen.height - height);
		Pointer.ScreenPosition = new Rect(x, y, width, height);
	}

	public void Clear()
	{
		if (Pointer != null)
		{
			SpriteCollection.Remove(Layer, Pointer);
			Pointer = null;
		}
	}
}
