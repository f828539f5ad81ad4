// Stand-in for the game server (not in this code): what a request grants reaches the player and
// the client as one award (PlayerAwardMsg), which the client's AwardManager applies and shows.
using System.Collections.Generic;
using Common;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// Any handler may call it: gives the items (item id: count) to the player
		/// (Accounts.AwardList) and pushes them with their source (PlayerAwardMsg).
		/// </summary>
		void GiveAward(PlayerState state, Dictionary<int, int> items, SourceOperate source)
		{
			var msg = new PlayerAwardMsg()
			{
				DataList = Accounts.AwardList(state.Player, items),
				SourceData = new AwardSourceData() { SourceOperate = source },
			};
			state.Player.Award(msg.DataList, msg.SourceData);
			if (state.Connection != null)
			{
				state.Connection.Push(MsgType.PLAYER_AWARD, msg);
			}
		}
	}
}
