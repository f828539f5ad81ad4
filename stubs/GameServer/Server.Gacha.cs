// Stand-in for the game server (not in this code): the gacha, chests of chest.csv opened for
// their price, their rewards drawn by reward_rule.csv.
using System.Collections.Generic;
using System.Linq;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// Opens a chest of chest.csv OpenCount times (one of its OpenCounts) for its price in the
		/// cost item (item.csv's Price) times OpenCount: each opening gives the chest's Rewards and
		/// a draw of its RewardRules (RollRewardRules), all in one award (OpenChest). The
		/// reply names the cost taken; the task progress counts the openings.
		/// </summary>
		int OpenChest(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerOpenChestRequest)request;
			var chest = ConfigManager.Instance.GetParser<ChestInfoParser>().Get(req.ChestId);
			int price;
			if (chest == null)
			{
				return ErrCode.PLAYER_ITEM_NOT_EXIST;
			}
			if (!chest.OpenCounts.Contains(req.OpenCount) || !chest.ItemInfo.TryGetPrice(req.CostItemId, out price))
			{
				return ErrCode.PLAYER_ITEM_ID_WRONG;
			}
			var cost = new Dictionary<int, int>() { { req.CostItemId, price * req.OpenCount } };
			if (!state.Player.HasItems(cost))
			{
				return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
			}
			reply = RemoveItems(state.Player, cost, SourceOperate.OpenChest);
			var rewards = new Dictionary<int, int>();
			for (int i = 0; i < req.OpenCount; i++)
			{
				foreach (var p in chest.Rewards.Concat(RollRewardRules(chest.RewardRules, state.Player.Level)))
				{
					rewards.TryGetValue(p.Key, out var had);
					rewards[p.Key] = had + p.Value;
				}
			}
			GiveAward(state, rewards, SourceOperate.OpenChest);
			TaskProgress(state, "OpenChest", req.OpenCount);
			return ErrCode.EC_Success;
		}
	}
}
