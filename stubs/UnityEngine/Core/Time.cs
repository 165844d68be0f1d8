// Stands in for UnityEngine.Time: a fixed step of 1/45 s per frame, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = Engine.FrameTime;
		// Sums kept in double so that 45 frames make a whole second.
		static double sumTime, sumUnscaled, sumLevel;

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameTime;
			deltaTime = Engine.FrameTime * timeScale;
			time = (float)(sumTime += deltaTime);
			realtimeSinceStartup = (float)(sumUnscaled += unscaledDeltaTime);
			timeSinceLevelLoad = (float)(sumLevel += deltaTime);
		}

		internal static void LevelLoaded() { timeSinceLevelLoad = 0f; sumLevel = 0; }

		internal static void Clear()
		{
			timeScale = 1f;
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			frameCount = 0;
			sumTime = sumUnscaled = sumLevel = 0;
			fixedDeltaTime = Engine.FrameTime;
		}
	}
}
