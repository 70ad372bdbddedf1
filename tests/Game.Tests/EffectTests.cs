/*
 * Boots the EffectTest scene and, after 30 frames, reads the screen material's private property
 * dictionary by reflection to check _TimeMod is 0.1. It then checks that each space press switches
 * the main camera's replacement shader on and then off.
 */
using System.Collections.Generic;
using System.Reflection;
using PlayerHost;
using UnityEngine;
using Xunit;

public class EffectTests
{
	[Fact]
	public void SpaceTogglesTheCameraReplacementShaderAndTheScreenMaterialScrolls()
	{
		Player.Boot("EffectTest", false);
		Camera camera = Camera.main;
		Material screen = GameObject.Find("Screens").renderer.material;
		Player.Run("frames 30");
		Dictionary<string, object> values = (Dictionary<string, object>)typeof(Material).GetField("properties", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
		Assert.Equal(0.1f, (float)values["_TimeMod"], 3);
		Player.Run("frames 2\nkey space");
		Assert.Equal("Aubergine/Replacement/Bloom", camera.ReplacementShader.name);
		Player.Run("key space");
		Assert.Null(camera.ReplacementShader);
	}
}
