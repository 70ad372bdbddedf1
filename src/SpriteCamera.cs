/*
 * Gathers, in LateUpdate, the sprites to draw this frame. Layers are walked in RenderList order,
 * layers with no list are skipped, and sprites keep their list order within a layer. Only visible
 * sprites whose drawn rectangle overlaps the screen are kept. Describe writes one text line for
 * each sprite that Render returns.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class SpriteCamera : MonoBehaviour
{
	public static Dictionary<string, int> LayerNames = new Dictionary<string, int>();
	public static List<int> RenderList = new List<int>();
	public static List<Sprite> Drawn = new List<Sprite>();

	void LateUpdate()
	{
		Drawn = Render();
	}

	public static List<Sprite> Render()
	{
		List<Sprite> drawn = new List<Sprite>();
		Rect screen = new Rect(0f, 0f, Screen.width, Screen.height);
		foreach (int layer in RenderList)
		{
			List<Sprite> sprites;
			if (!SpriteCollection.Layers.TryGetValue(layer, out sprites))
			{
				continue;
			}
			foreach (Sprite sprite in sprites)
			{
				if (sprite.IsVisible() && Overlaps(sprite.DrawnPosition(), screen))
				{
					drawn.Add(sprite);
				}
			}
		}
		return drawn;
	}

	static bool Overlaps(Rect a, Rect b)
	{
		// Min and max accept rectangles with negative width or height; edges that only touch do
		// not count as overlap.
		float aLeft = System.Math.Min(a.x, a.x + a.width);
		float aRight = System.Math.Max(a.x, a.x + a.width);
		float aTop = System.Math.Min(a.y, a.y + a.height);
		float aBottom = System.Math.Max(a.y, a.y + a.height);
		return aLeft < b.x + b.width && aRight > b.x && aTop < b.y + b.height && aBottom > b.y;
	}

	public static void Describe(TextWriter writer)
	{
		foreach (Sprite sprite in Render())
		{
			string name = GUIAtlas.NameOf(sprite.TexturePosition);
			if (name == null)
			{
				// Rectangles the atlas cannot name are shown as "?" followed by the raw texture
				// rect.
				name = "?" + sprite.TexturePosition;
			}
			// Invariant culture gives the alpha a dot as its decimal mark in every locale.
			writer.WriteLine(name + " " + sprite.ScreenPosition + " alpha " + sprite.Alpha.ToString("0.00", CultureInfo.InvariantCulture));
		}
	}
}
