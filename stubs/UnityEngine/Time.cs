// Stand-in for UnityEngine.Time, advanced by EngineLoop.Step.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		private static readonly Stopwatch ourClock = Stopwatch.StartNew();

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup => (float)ourClock.Elapsed.TotalSeconds;

		internal static void Advance(float unscaled)
		{
			frameCount++;
			unscaledDeltaTime = unscaled;
			unscaledTime += unscaled;
			// No cap here; Unity clamps deltaTime to Time.maximumDeltaTime.
			deltaTime = unscaled * timeScale;
			time += deltaTime;
		}
	}
}
