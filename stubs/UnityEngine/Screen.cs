// Stand-in for UnityEngine.Screen (Unity 4 API): the screen size (960x640 unless the player says otherwise) and orientation.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

		internal static void Reset()
		{
			width = 960;
			height = 640;
			orientation = ScreenOrientation.LandscapeLeft;
		}
	}

	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}
}
