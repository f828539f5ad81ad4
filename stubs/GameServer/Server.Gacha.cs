// Stand-in for the game server (not in this code): the gacha, chests of chest.csv opened for
// their price, their rewards drawn by reward_rule.csv.
using System.Collections.Generic;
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
		/// a draw of each of its RewardRules (DrawRewardRule), all in one award (OpenChest). The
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
				foreach (var p in chest.Rewards)
				{
					AddCount(rewards, p.Key, p.Value);
				}
				foreach (var ruleId in chest.RewardRules)
				{
					DrawRewardRule(rewards, ruleId, state.Player.Level);
				}
			}
			GiveAward(state, rewards, SourceOperate.OpenChest);
			TaskProgress(state, "OpenChest", req.OpenCount);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// Draws a rule of reward_rule.csv (the one that reward_rule_level.csv names for the level)
		/// into the rewards: a Percent below 0 draws that many times, else once with Percent's
		/// chance; a draw picks an IdList entry by WeightList (Common's WeightRandomSelector) with
		/// its CountList count, times level_number.csv's number at the level where the rule names a
		/// LevelCountId.
		/// </summary>
		static void DrawRewardRule(Dictionary<int, int> rewards, int ruleId, int level)
		{
			var rule = ConfigManager.Instance.GetParser<RewardRuleInfoParser>().Get(ruleId, level);
			int draws = rule.Percent < 0 ? (int)-rule.Percent : (RandomUtils.Range(0f, 1f) < rule.Percent ? 1 : 0);
			for (int i = 0; i < draws; i++)
			{
				int index = rule.Selector.SelectIndexByWeight();
				float count = rule.CountList[index];
				if (rule.LevelCountId.Count > index)
				{
					count *= ConfigManager.Instance.GetParser<LevelNumberParser>().GetNumber(rule.LevelCountId[index], level);
				}
				AddCount(rewards, rule.IdList[index], (int)count);
			}
		}

		static void AddCount(Dictionary<int, int> items, int id, int count)
		{
			int had;
			items.TryGetValue(id, out had);
			items[id] = had + count;
		}
	}
}
