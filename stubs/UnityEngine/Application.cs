// Stand-in for UnityEngine.Application: the version, the frame rate, quitting and the log event.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event Action quitting;

		public static bool isPlaying => true;
		public static string version { get; set; } = "1.0.0";
		public static int targetFrameRate { get; set; } = -1;

		public static void Quit()
		{
			EngineLoop.Quit();
			quitting?.Invoke();
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}
}
