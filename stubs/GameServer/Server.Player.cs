// Stand-in for the game server (not in this code): the player requests (ReqType 2001-2912), sent
// with the handle that PlayerConnectMsg gave. Each request type has one handler method, which
// applies the request to the linked player; a request without a handler answers an error code.
using System.Collections.Generic;
using Common;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// A player request's handler: the error code and the reply.
		/// </summary>
		delegate int PlayerHandler(PlayerState state, object request, out GSerializable reply);

		private Dictionary<int, PlayerHandler> myPlayerHandlers = new Dictionary<int, PlayerHandler>();

		void RegisterPlayerHandlers()
		{
		}

		static bool IsPlayerRequest(int reqType)
		{
			return reqType >= ReqType.PLAYER_START_STAGE && reqType <= ReqType.PLAYER_DEBUG_SET_SKILL_RANK;
		}

		int OnPlayerRequest(Connection connection, int handle, int reqType, object request, out GSerializable reply)
		{
			reply = null;
			var state = connection.Player;
			if (state == null || state.Handle != handle)
			{
				return ErrCode.PLAYER_CONNECTION_ERROR;
			}
			PlayerHandler handler;
			if (!myPlayerHandlers.TryGetValue(reqType, out handler))
			{
				return ErrCode.REQUEST_ERROR;
			}
			return handler(state, request, out reply);
		}
	}
}
