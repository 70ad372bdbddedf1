/*
 * Before any test runs, points GAME_DATA_PATH at a new empty temp folder. Tests run one at a time
 * because they share static game state.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	[ModuleInitializer]
	internal static void UseFreshDataFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
	}
}
