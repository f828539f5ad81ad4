// Stand-in for the game server (not in this code): what a request grants reaches the player and
// the client as one award (PlayerAwardMsg), which the client's AwardManager applies and shows.
using System.Collections.Generic;
using Common;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// Any handler may call it: gives the items (item id: count) to the player (GiveItems)
		/// and pushes them with their source (PlayerAwardMsg).
		/// </summary>
		void GiveAward(PlayerState state, Dictionary<int, int> items, SourceOperate source)
		{
			var msg = GiveItems(state.Player, items, source);
			if (state.Connection != null)
			{
				state.Connection.Push(MsgType.PLAYER_AWARD, msg);
			}
		}
	}
}
