// Stand-in for the game server (not in this code): listens on 127.0.0.1, takes the client's
// requests and answers each with one method per request type. AAA login (handle 0) names this
// server itself as the player server; the player manager and the players are served here too.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common;
using GFrameCore;
using GodNetClient;

namespace GameServer
{
	public partial class Server : IDisposable
	{
		public const string HOST = "127.0.0.1";
		public const int DEFAULT_PORT = 9222;
		// the handle of the player manager (AAALoginResponse.Handle)
		public const int PLAYER_MANAGER_HANDLE = 1;

		/// <summary>
		/// A request's handler: the error code (ErrCode.EC_Success when it went well) and the reply.
		/// </summary>
		delegate int Handler(Connection connection, object request, out GSerializable reply);

		private TcpListener myListener;
		private List<Connection> myConnections = new List<Connection>();
		private Dictionary<int, Handler> myHandlers = new Dictionary<int, Handler>();
		// requests and the players are handled one at a time
		private object myLock = new object();

		public Accounts Accounts = new Accounts();

		public int Port { get { return ((IPEndPoint)myListener.LocalEndpoint).Port; } }

		/// <summary>
		/// Port 0 takes a free port (see Port).
		/// </summary>
		public Server(int port = DEFAULT_PORT)
		{
			myListener = new TcpListener(IPAddress.Parse(HOST), port);
			myHandlers[ReqType.AAA_LOGIN] = AAALogin;
			myHandlers[ReqType.PM_CONNECT] = PMConnect;
			RegisterPlayerHandlers();
		}

		/// <summary>
		/// Loads the serializer and the config tables if this process has not, then listens.
		/// </summary>
		public void Start()
		{
			GameData.Load();
			myListener.Start();
			var thread = new Thread(Accept);
			thread.IsBackground = true;
			thread.Name = "GameServer accept";
			thread.Start();
			StartHomeTimer();
			Console.WriteLine("GameServer: listening on {0}:{1}", HOST, Port);
		}

		void Accept()
		{
			try
			{
				while (true)
				{
					var connection = new Connection(this, myListener.AcceptSocket());
					lock (myLock)
					{
						myConnections.Add(connection);
					}
					connection.Start();
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		public void Dispose()
		{
			myListener.Stop();
			myHomeTimer?.Dispose();
			lock (myLock)
			{
				foreach (var connection in myConnections.ToArray())
				{
					connection.Close();
				}
			}
		}

		internal void OnRequest(Connection connection, int handle, int reqType, int session, ArraySegment<byte> body)
		{
			lock (myLock)
			{
				int errCode;
				GSerializable reply = null;
				try
				{
					var request = NetMessageRegister.Instance.Deserialize(reqType, body);
					Handler handler;
					if (myHandlers.TryGetValue(reqType, out handler))
					{
						errCode = handler(connection, request, out reply);
					}
					else if (IsPlayerRequest(reqType))
					{
						errCode = OnPlayerRequest(connection, handle, reqType, request, out reply);
					}
					else
					{
						errCode = ErrCode.REQUEST_ERROR;
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("GameServer: request {0} {1} failed: {2}", reqType, ReqType.ToString(reqType), e);
					errCode = ErrCode.UNHANDLED_EXCEPTION;
					reply = null;
				}
				Console.WriteLine("GameServer: request {0} {1} -> {2}", reqType, ReqType.ToString(reqType), errCode);
				connection.Reply(session, errCode, errCode == ErrCode.EC_Success ? reply : null);
			}
		}

		internal void OnClosed(Connection connection)
		{
			lock (myLock)
			{
				myConnections.Remove(connection);
				var state = connection.Player;
				if (state != null && state.Connection == connection)
				{
					state.Connection = null;
					state.Player.LastOnlineTime = GameData.Now();
					Console.WriteLine("GameServer: player {0} went offline", state.Player.Id);
				}
			}
		}

		/// <summary>
		/// Only fast login is served here (no outside account service). The reply names this server
		/// as the player server and gives the account's player id with a new cookie.
		/// </summary>
		int AAALogin(Connection connection, object request, out GSerializable reply)
		{
			reply = null;
			var req = (AAALoginRequest)request;
			if (req.AccountType != LoginType.FAST)
			{
				return ErrCode.AAA_ACCOUNT_TYPE_UNSUPPORTED;
			}
			bool isNew;
			var state = Accounts.Login(req.AuthInfo.Account, out isNew);
			Console.WriteLine("GameServer: account '{0}' logs in as player {1}{2}", req.AuthInfo.Account, state.Player.Id, isNew ? " (new)" : "");
			reply = new AAALoginResponse()
			{
				Ip = HOST,
				Port = Port,
				Handle = PLAYER_MANAGER_HANDLE,
				PlayerId = state.Player.Id,
				Cookie = state.Cookie,
				IsNewAccount = isNew,
			};
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// Links the player to this connection when the cookie is the one of its last AAA login and
		/// pushes it (PlayerConnectMsg), then its map and its game if it is in one. A connection that held the player before is kicked out.
		/// </summary>
		int PMConnect(Connection connection, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PMConnectRequest)request;
			var state = Accounts.Get(req.PlayerId);
			if (state == null)
			{
				return ErrCode.PLAYER_NOT_EXIST;
			}
			if (state.Cookie != req.Cookie)
			{
				return ErrCode.PLAYER_COOKIE_ERROR;
			}
			if (state.Connection != null && state.Connection != connection)
			{
				state.Connection.Player = null;
				state.Connection.Push(MsgType.PLAYER_KICK_OUT, null);
			}
			if (connection.Player != null && connection.Player != state)
			{
				connection.Player.Connection = null;
			}
			state.Connection = connection;
			connection.Player = state;
			connection.Push(MsgType.PLAYER_CONNECT, new PlayerConnectMsg()
			{
				Time = GameData.Now(),
				Handle = state.Handle,
				Player = state.Player,
			});
			PushMap(state);
			PushGame(state);
			return ErrCode.EC_Success;
		}
	}
}
