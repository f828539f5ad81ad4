using UnityEngine;

namespace RalraVo
{
	/// <summary>
	/// Log of the tcp client. The native library needed its log callback registered (TRunner);
	/// the managed AsioTcpClient writes to Unity's log itself, so Register has nothing to do.
	/// </summary>
	public static class Logger
	{
		public static void Register()
		{
		}

		internal static void Log(string msg)
		{
			Debug.Log("AsioTcpClient: " + msg);
		}
	}
}
