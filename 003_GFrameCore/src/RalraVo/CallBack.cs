/*
 * Singleton wrappers tie native KCP and TCP client runners to .NET objects: construction creates
 * the native runner, and disposal or finalization destroys it once.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace RalraVo
{
	#region KRunner

	public class KRunner : System.IDisposable
	{
		/// <summary>
		/// Built when the type initializes, so the native runner starts the first time KRunner is
		/// used.
		/// </summary>
		public static readonly KRunner Instance = new KRunner();
		private bool myInit = false;
		private bool disposedValue = false;

		[DllImport("asio_kcp_client")]
		static extern void kcp_runner_create();

		[DllImport("asio_kcp_client")]
		static extern void kcp_runner_destroy();

		public KRunner()
		{
			kcp_runner_create();
			myInit = true;
		}

		protected virtual void Dispose(bool disposing)
		{
			// Guard keeps repeated Dispose calls, or a finalizer after Dispose, from destroying
			// the native runner twice.
			if (!disposedValue)
			{
				if (myInit)
				{
					kcp_runner_destroy();
					myInit = false;
				}
				disposedValue = true;
			}
		}

		~KRunner()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// The native runner is already gone, so the finalizer is skipped.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Has no body; calling it through Instance just forces the singleton, and its native
		/// runner, into existence.
		/// </summary>
		public void Touch() { }
	}

	#endregion //KRunner

	#region TRunner

	public class TRunner : System.IDisposable
    {
		public static readonly TRunner Instance = new TRunner();
		private bool myInit = false;
		private bool disposedValue = false;

		[DllImport("asio_tcp_client")]
		static extern void tcp_runner_create();

		[DllImport("asio_tcp_client")]
		static extern void tcp_runner_destroy();

		public TRunner()
		{
			tcp_runner_create();
			// Runs after the native TCP runner exists.
			Logger.Register();
			myInit = true;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (myInit)
				{
					tcp_runner_destroy();
					myInit = false;
				}
				disposedValue = true;
			}
		}

		~TRunner()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void Touch() { }
	}

	#endregion //TRunner
}
