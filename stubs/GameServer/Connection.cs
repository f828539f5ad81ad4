// Stand-in for the game server (not in this code): one client connection in the client's framing
// (GodNetClient's TcpGodNetClient, big-endian through its BufferUtil). A request comes with a
// 16-byte header (F0F0, body length, handle, tag, session); replies and pushes go out with a 12-byte
// header (F0F0, body length, tag, session). Bodies go through NetMessageRegister's serializer.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using GFrameCore;
using GodNetClient;
using GodNetClient.NetCore;

namespace GameServer
{
	public class Connection
	{
		const ushort HEAD = 0xF0F0;
		const int REQUEST_HEADER = 16;
		const int REPLY_HEADER = 12;

		private Server myServer;
		private Socket mySocket;
		private NetworkStream myStream;
		private object mySendLock = new object();

		// the player that this connection logged in, guarded by the server's lock
		public PlayerState Player;

		public Connection(Server server, Socket socket)
		{
			myServer = server;
			mySocket = socket;
			mySocket.NoDelay = true;
			myStream = new NetworkStream(socket, true);
		}

		public void Start()
		{
			var thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Name = "GameServer connection";
			thread.Start();
		}

		void Run()
		{
			var header = new byte[REQUEST_HEADER];
			try
			{
				while (true)
				{
					myStream.ReadExactly(header, 0, REQUEST_HEADER);
					int offset = 0, remaining = REQUEST_HEADER;
					ushort head, bodyLen;
					int handle, tag, session;
					BufferUtil.ReadUInt16(header, ref offset, ref remaining, out head);
					BufferUtil.ReadUInt16(header, ref offset, ref remaining, out bodyLen);
					BufferUtil.ReadInt(header, ref offset, ref remaining, out handle);
					BufferUtil.ReadInt(header, ref offset, ref remaining, out tag);
					BufferUtil.ReadInt(header, ref offset, ref remaining, out session);
					if (head != HEAD)
					{
						Console.WriteLine("GameServer: bad header, closing the connection");
						break;
					}
					var body = new byte[bodyLen];
					myStream.ReadExactly(body, 0, bodyLen);
					if (tag == HeartBeat.HEART_BEAT_TYPE)
					{
						Send(HeartBeat.HEART_BEAT_TYPE, 0, null);
						continue;
					}
					myServer.OnRequest(this, handle, tag & 0x00ffffff, session, new ArraySegment<byte>(body));
				}
			}
			catch (EndOfStreamException)
			{
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			Close();
			myServer.OnClosed(this);
		}

		/// <summary>
		/// The reply to a request: the request's session in the tag, the error code as the session.
		/// </summary>
		public void Reply(int requestSession, int errCode, GSerializable body)
		{
			Send(NetCore.Tag(requestSession, TAG_SOURCE.CONNECTION, TAG_SIGN.RESPONSE), errCode, body);
		}

		/// <summary>
		/// A push: the MsgType id as the tag.
		/// </summary>
		public void Push(int msgType, GSerializable body)
		{
			Send(msgType, 0, body);
		}

		void Send(int tag, int session, GSerializable body)
		{
			var data = new byte[REPLY_HEADER + 256];
			int len = NetMessageRegister.Instance.Serialize(ref data, REPLY_HEADER, 0, body);
			if (len > ushort.MaxValue)
			{
				throw new InvalidOperationException("GameServer: message body over 65535 bytes, tag " + tag);
			}
			BufferUtil.WriteUInt16(data, 0, HEAD);
			BufferUtil.WriteUInt16(data, 2, (ushort)len);
			BufferUtil.WriteInt(data, 4, tag);
			BufferUtil.WriteInt(data, 8, session);
			lock (mySendLock)
			{
				try
				{
					myStream.Write(data, 0, REPLY_HEADER + len);
				}
				catch (IOException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		public void Close()
		{
			try
			{
				mySocket.Shutdown(SocketShutdown.Both);
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			myStream.Dispose();
		}
	}
}
