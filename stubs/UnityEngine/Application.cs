// Stand-in for UnityEngine.Application: the frame rate and quitting.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static event Action quitting;

		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; } = -1;

		public static void Quit()
		{
			EngineLoop.Quit();
			quitting?.Invoke();
		}
	}
}
