/*
 * Tracks sprites placed on one layer; Destroy removes each from SpriteCollection and empties the
 * list.
 */
using System.Collections.Generic;

public class SelrolinParticle2dSystem
{
	public int Layer;
	public List<Sprite> Particles = new List<Sprite>();

	public void Destroy()
	{
		foreach (Sprite particle in Particles)
		{
			SpriteCollection.Remove(Layer, particle);
		}
		Particles.Clear();
	}
}
