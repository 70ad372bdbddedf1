// Stand-in for UnityEngine.Time (Unity 4 API): a simulated clock; one frame is 1/30 s of real time.
namespace UnityEngine
{
	public static class Time
	{
		internal const double FrameLength = 1.0 / 30.0;

		internal static double now;
		internal static double fixedNow;
		internal static double realNow;
		internal static float frameDelta;
		internal static bool inFixedStep;
		static int frames;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float time
		{
			get { return inFixedStep ? (float)fixedNow : (float)now; }
		}

		public static float deltaTime
		{
			get { return inFixedStep ? fixedDeltaTime : frameDelta; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)realNow; }
		}

		public static int frameCount
		{
			get { return frames; }
		}

		internal static void Advance()
		{
			frames++;
			// Real time here grows by a fixed 1/30 s per simulated frame, unlike Unity, which
			// reads the system clock.
			realNow += FrameLength;
			frameDelta = (float)(FrameLength * timeScale);
			now += frameDelta;
		}

		internal static void Reset()
		{
			now = 0;
			fixedNow = 0;
			realNow = 0;
			frameDelta = 0f;
			inFixedStep = false;
			frames = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
