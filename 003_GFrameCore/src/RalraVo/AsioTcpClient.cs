using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;

namespace RalraVo
{
	/// <summary>
	/// The tcp client that TcpGodNetClient drives, written over .NET sockets in place of the native
	/// asio library. One thread per connection connects, reads into the caller's buffer and runs the
	/// timer loop, so the events reach the listener on that thread, one at a time:
	/// CONNECTION once connected; MESSAGE(offset, len) with the unread bytes in the buffer, answered
	/// with how many bytes were used (the rest stays for the next read) or -1 to close; TIMER_LOOP
	/// (first right after CONNECTION) answered with the milliseconds to the next one or -1 to close;
	/// DISCONNECT when the connection ends or could not be made.
	/// </summary>
	public class AsioTcpClient
	{
		public enum MESSAGE_TYPE
		{
			CONNECTION,
			DISCONNECT,
			MESSAGE,
			TIMER_LOOP,
		}

		public delegate int EventListener(int eEventType, int offset, int msgLen);

		private readonly IntPtr myBuf;
		private readonly int myLen;
		private readonly EventListener myListener;
		private readonly object mySendLock = new object();
		private Socket mySocket;
		private Thread myThread;
		private volatile bool myClosing;
		private volatile bool myDestroyed;

		public AsioTcpClient(IntPtr buf, int len, EventListener listener)
		{
			myBuf = buf;
			myLen = len;
			myListener = listener;
		}

		/// <summary>
		/// Ends the current connection (its DISCONNECT comes first), then connects on a new thread.
		/// </summary>
		public void Connect(string ip, int port)
		{
			Stop();
			if (myDestroyed)
			{
				return;
			}
			myClosing = false;
			myThread = new Thread(() => Run(ip, port));
			myThread.IsBackground = true;
			myThread.Name = "AsioTcpClient";
			myThread.Start();
		}

		public void Close()
		{
			myClosing = true;
			Socket socket = mySocket;
			if (socket != null)
			{
				try
				{
					if (socket.Connected)
					{
						socket.Shutdown(SocketShutdown.Both);
					}
					else
					{
						// still connecting: closing the socket ends the attempt
						socket.Close();
					}
				}
				catch (Exception)
				{
					// already closed by its thread
				}
			}
		}

		public void Send(byte[] data, int len)
		{
			Socket socket = mySocket;
			if (socket == null || !socket.Connected)
			{
				return;
			}
			lock (mySendLock)
			{
				try
				{
					socket.Send(data, 0, len, SocketFlags.None);
				}
				catch (Exception e)
				{
					// the reading side sees the broken connection and ends it
					Logger.Log("send failed: " + e.Message);
				}
			}
		}

		/// <summary>
		/// Closes and waits for the connection's thread; no event comes after this.
		/// </summary>
		public void Destroy()
		{
			myDestroyed = true;
			Stop();
		}

		private void Stop()
		{
			Thread thread = myThread;
			if (thread == null)
			{
				return;
			}
			Close();
			if (thread != Thread.CurrentThread)
			{
				thread.Join();
			}
			myThread = null;
		}

		private int Fire(MESSAGE_TYPE type, int offset, int len)
		{
			if (myDestroyed)
			{
				return -1;
			}
			return myListener((int)type, offset, len);
		}

		private unsafe void Run(string ip, int port)
		{
			Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;
			mySocket = socket;
			try
			{
				socket.Connect(ip, port);
			}
			catch (Exception e)
			{
				Logger.Log(string.Format("connect {0}:{1} failed: {2}", ip, port, e.Message));
				Finish(socket);
				return;
			}

			Stopwatch watch = Stopwatch.StartNew();
			long nextTimer = 0;
			int dataLen = 0;
			if (myClosing || Fire(MESSAGE_TYPE.CONNECTION, 0, 0) < 0)
			{
				Finish(socket);
				return;
			}
			try
			{
				while (!myClosing)
				{
					long wait = Math.Max(0, Math.Min(nextTimer - watch.ElapsedMilliseconds, 1000000));
					if (socket.Poll((int)wait * 1000, SelectMode.SelectRead))
					{
						int n = socket.Receive(new Span<byte>((byte*)myBuf + dataLen, myLen - dataLen));
						if (n <= 0)
						{
							break;
						}
						dataLen += n;
						int used = Fire(MESSAGE_TYPE.MESSAGE, 0, dataLen);
						if (used < 0)
						{
							break;
						}
						if (used > 0)
						{
							dataLen -= used;
							new Span<byte>((byte*)myBuf + used, dataLen).CopyTo(new Span<byte>((byte*)myBuf, dataLen));
						}
						if (dataLen == myLen)
						{
							Logger.Log("a message is larger than the receive buffer");
							break;
						}
					}
					if (watch.ElapsedMilliseconds >= nextTimer)
					{
						int next = Fire(MESSAGE_TYPE.TIMER_LOOP, 0, 0);
						if (next < 0)
						{
							break;
						}
						nextTimer = watch.ElapsedMilliseconds + next;
					}
				}
			}
			catch (Exception e)
			{
				if (!myClosing)
				{
					Logger.Log("connection error: " + e.Message);
				}
			}
			Finish(socket);
		}

		private void Finish(Socket socket)
		{
			lock (mySendLock)
			{
				if (mySocket == socket)
				{
					mySocket = null;
				}
				socket.Close();
			}
			Fire(MESSAGE_TYPE.DISCONNECT, 0, 0);
		}
	}
}
