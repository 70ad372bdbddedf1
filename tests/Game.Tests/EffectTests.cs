using PlayerHost;
using UnityEngine;
using Xunit;

public class EffectTests
{
	[Fact]
	public void SpaceTogglesTheCameraReplacementShader()
	{
		Player.Boot("EffectTest", false);
		Camera camera = Camera.main;
		Player.Run("frames 2\nkey space");
		Assert.Equal("Aubergine/Replacement/Bloom", camera.ReplacementShader.name);
		Player.Run("key space");
		Assert.Null(camera.ReplacementShader);
	}
}
