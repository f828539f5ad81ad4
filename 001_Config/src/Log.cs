/*
 * A static logging front end that forwards to an ILog resolved from Binder. It falls back to a
 * logger that writes to the Unity console, and SetLogger can replace the logger at any time.
 */
using System;
using UnityEngine;

namespace Config
{
	internal class DefaultLogger : ILog
	{
		public void Debug(string message, params object[] args)
		{
			// string.Format runs only when arguments are given, so a message with literal braces
			// and no arguments prints unchanged.
			if (args != null && args.Length > 0)
			{
				message = string.Format(message, args);
			}
			UnityEngine.Debug.Log(message);
		}
		
		public void Info(string message, params object[] args)
		{
			if (args != null && args.Length > 0)
			{
				message = string.Format(message, args);
			}
			UnityEngine.Debug.Log(message);
		}

		public void Warn(string message, params object[] args)
		{
			if (args != null && args.Length > 0)
			{
				message = string.Format(message, args);
			}
			UnityEngine.Debug.LogWarning(message);
		}

		public void Error(string message, params object[] args)
		{
			if (args != null && args.Length > 0)
			{
				message = string.Format(message, args);
			}
			UnityEngine.Debug.LogError(message);
		}

		public void Error(Exception exception, string message, params object[] args)
		{
			if (args != null && args.Length > 0)
			{
				message = string.Format(message, args);
			}
			// The original exception becomes the inner exception, so Unity logs both the message
			// and its stack trace.
			UnityEngine.Debug.LogException(new Exception(message, exception));
		}
	}

	public static class Log
	{
		private static ILog log;

		/// <summary>
		/// Runs on first use of Log, so a custom ILog must already be bound by then or set later
		/// with SetLogger. Binder.Reset does not change the cached logger.
		/// </summary>
		static Log()
		{
			if (!Binder.HasBind<ILog>())
			{
				Binder.BindAsSingleton<ILog, DefaultLogger>();
			}
			log = Binder.GetInstance<ILog>();
		}

		public static void SetLogger(ILog logger)
		{
			log = logger;
		}

		public static void Debug(string message, params object[] args)
		{
			log.Debug(message, args);
		}
		
		public static void Info(string message, params object[] args)
		{
			log.Info(message, args);
		}

		public static void Warn(string message, params object[] args)
		{
			log.Warn(message, args);
		}

		public static void Error(string message, params object[] args)
		{
			log.Error(message, args);
		}

		public static void Error(Exception e, string message, params object[] args)
		{
			log.Error(e, message, args);
		}
	}
}
