/*
 * Static store of sprite lists keyed by layer number. AddLayer hands out increasing numbers and
 * overwrites any list already under that key. GetLayer creates lists on demand, so PushBack and
 * PushFront accept unknown layers, while Remove ignores them.
 */
using System.Collections.Generic;

public static class SpriteCollection
{
	public static Dictionary<int, List<Sprite>> Layers = new Dictionary<int, List<Sprite>>();
	public static int NextLayer = 0;

	public static int AddLayer()
	{
		int layer = NextLayer;
		NextLayer++;
		Layers[layer] = new List<Sprite>();
		return layer;
	}

	public static List<Sprite> GetLayer(int layer)
	{
		List<Sprite> sprites;
		if (!Layers.TryGetValue(layer, out sprites))
		{
			sprites = new List<Sprite>();
			Layers[layer] = sprites;
		}
		return sprites;
	}

	public static void PushBack(int layer, Sprite sprite)
	{
		GetLayer(layer).Add(sprite);
	}

	public static void PushFront(int layer, Sprite sprite)
	{
		GetLayer(layer).Insert(0, sprite);
	}

	public static void Remove(int layer, Sprite sprite)
	{
		List<Sprite> sprites;
		if (Layers.TryGetValue(layer, out sprites))
		{
			sprites.Remove(sprite);
		}
	}

	public static void RemoveLayers()
	{
		// NextLayer is not reset, so layer numbers keep counting up after a clear.
		Layers.Clear();
	}
}
