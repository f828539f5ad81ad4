// Stand-in for UnityEngine.Screen and SystemInfo: a portrait phone screen, and a description of
// this machine.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// These sizes are fixed here; Unity reports the current pixel size of the game window or
		/// device screen.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum DeviceType
	{
		Unknown = 0,
		Handheld = 1,
		Console = 2,
		Desktop = 3
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => Environment.MachineName.ToLowerInvariant();
		public static string deviceModel => "PC";
		public static DeviceType deviceType => DeviceType.Desktop;
		public static string operatingSystem => Environment.OSVersion.ToString();
		public static string processorType => Environment.Is64BitProcess ? "x86_64" : "x86";
		public static int processorCount => Environment.ProcessorCount;
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
		public static string graphicsDeviceName => "Null Device";
		public static int graphicsMemorySize => 0;
		public static int graphicsShaderLevel => 0;
	}
}
