// Stand-in for the game server (not in this code): the home. Furniture repaired and levelled up
// for the materials of furniture.csv / furniture_level_up.csv, the fruit tree's fruits (item 56,
// growing by itself on the server's clock) taken as rations, the fixed rewards of fixed_reward.csv
// and the random rewards that the server offers in the home's slots now and then.
using System.Collections.Generic;
using System.Threading;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		private Timer myHomeTimer;

		/// <summary>
		/// A furniture not had yet (furniture.csv) for its RepairCost. The cost goes in the reply
		/// (PlayerRemoveItemsMsg, as OperPlayerRepairFurniture reads it); the furniture itself comes
		/// as an award of SourceOperate.RepairFurniture, pushed before the reply so that the client
		/// has it when it hears of the repair.
		/// </summary>
		int RepairFurniture(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			int classId = ((IntData)request).Val;
			var info = ConfigManager.Instance.GetParser<FurnitureInfoParser>().Get(classId);
			if (info == null)
			{
				return ErrCode.PLAYER_ITEM_NOT_EXIST;
			}
			if (player.HasItem(classId, 1))
			{
				return ErrCode.PLAYER_HOME_FURNITURE_ALREADY_REPAIRED;
			}
			if (!player.HasItems(info.RepairCost))
			{
				return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
			}
			SyncClock();
			reply = RemoveItemsMsg(RemoveItems(player, info.RepairCost, SourceOperate.RepairFurniture));
			GiveAward(state, new Dictionary<int, int>() { { classId, 1 } }, SourceOperate.RepairFurniture);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// A repaired furniture one level up (below furniture.csv's MaxLevel, past function_limit.csv)
		/// for furniture_level_up.csv's cost of the next level. Its prop of level_prop_home.csv is
		/// the home's hang-up rate; the energy's (item 54) growth follows it at once, as
		/// OperPlayerFurnitureLevelUp does on the client.
		/// </summary>
		int FurnitureLevelUp(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			int classId = ((IntData)request).Val;
			var item = player.GetItemById(classId);
			if (item == null)
			{
				return ErrCode.PLAYER_FURNITURE_NOT_REPAIRED;
			}
			var param = item.GetParam<ItemParamFurniture>();
			var info = ConfigManager.Instance.GetParser<FurnitureInfoParser>().Get(classId);
			if (!info.CanLevelUp || param.Level >= info.MaxLevel)
			{
				return ErrCode.PLAYER_FURNITURE_LEVEL_LIMIT;
			}
			if (ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().IsLimit(player, FunctionType.FurnitureLevelUp, classId, param.Level + 1))
			{
				return ErrCode.PLAYER_FUNCTION_LIMITED;
			}
			var cost = ConfigManager.Instance.GetParser<HomeFurnitureLevelUpInfoParser>().Get(classId, param.Level + 1).LevelUpCost;
			if (!player.HasItems(cost))
			{
				return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
			}
			SyncClock();
			reply = RemoveItemsMsg(RemoveItems(player, cost, SourceOperate.FurnitureLevelUp));
			param.Level++;
			if (info.PropType == PropType.HangUpJingliAddSpeed)
			{
				player.GetItemById(54).UpdateAutoIncreaseSpeed((int)BattleFormula.GetProp(player.CalcProps(), PropType.HangUpJingliAddSpeed));
			}
			return ErrCode.EC_Success;
		}

		static PlayerRemoveItemsMsg RemoveItemsMsg(PlayerRemoveItemsResponse removed)
		{
			return new PlayerRemoveItemsMsg() { Items = removed.Items, SourceData = removed.SourceData };
		}

		/// <summary>
		/// The fruits that the tree grew (item 56 grows by itself on the server's clock) are taken
		/// from it and given as as many rations (Const.FoodId), the food of exploration that the
		/// fruit tree's guide looks for.
		/// </summary>
		int GetFruitTreeReward(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			SyncClock();
			int count = player.GetItemAmount(Const.FruitId);
			if (count <= 0)
			{
				return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
			}
			reply = RemoveItems(player, new Dictionary<int, int>() { { Const.FruitId, count } }, SourceOperate.FruitTree);
			player.GetFruitTreeRewardCount++;
			GiveAward(state, new Dictionary<int, int>() { { Const.FoodId, count } }, SourceOperate.FruitTree);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// A reward of fixed_reward.csv, as many times as its CanGetTimes (Player.CanGetFixedReward).
		/// </summary>
		int GetFixedReward(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			int id = ((IntData)request).Val;
			if (!player.CanGetFixedReward(id))
			{
				return ErrCode.REQUEST_ERROR;
			}
			player.AddFixedRewardTime(id);
			GiveAward(state, ConfigManager.Instance.GetParser<FixedRewardInfoParser>().Get(id).Reward, SourceOperate.FixedReward);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The random reward that the server offered in that slot (OfferHomeRandomRewards).
		/// </summary>
		int GetHomeRandomReward(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			int slot = ((IntData)request).Val;
			if (!player.HomeRandomRewards.TryGetValue(slot, out var reward))
			{
				return ErrCode.PLAYER_HOME_RANDOM_REWARD_NOT_EXIST;
			}
			player.RemoveHomeRandomReward(slot);
			GiveAward(state, new Dictionary<int, int>() { { reward.itemId, reward.count } }, SourceOperate.HomeRandomReward);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// Every second: each connected player gets a random reward in a free slot (of
		/// Formula.MaxHomeRandomRewardSlot) for each Formula.HomeRandomRewardRefreshInterval since
		/// LastHomeRandomRewardRefreshTime, while it holds fewer than Formula.MaxHomeRandomRewardCount,
		/// drawn from the rule Formula.HomeRandomRewardRuleId (reward_rule.csv), pushed with
		/// PlayerHomeRandomRewardMsg.
		/// </summary>
		void StartHomeTimer()
		{
			myHomeTimer = new Timer(_ =>
			{
				lock (myLock)
				{
					foreach (var connection in myConnections)
					{
						if (connection.Player != null && connection.Player.Connection == connection)
						{
							OfferHomeRandomRewards(connection.Player);
						}
					}
				}
			}, null, 1000, 1000);
		}

		void OfferHomeRandomRewards(PlayerState state)
		{
			var player = state.Player;
			long now = GameData.Now();
			while (TimeManager.CalcTimeElapsed(player.LastHomeRandomRewardRefreshTime, now) >= Formula.HomeRandomRewardRefreshInterval)
			{
				if (player.HomeRandomRewards.Count >= Formula.MaxHomeRandomRewardCount)
				{
					player.LastHomeRandomRewardRefreshTime = now;
					return;
				}
				player.LastHomeRandomRewardRefreshTime = TimeManager.AddSeconds(player.LastHomeRandomRewardRefreshTime, Formula.HomeRandomRewardRefreshInterval);
				var free = new List<int>();
				for (int slot = 0; slot < Formula.MaxHomeRandomRewardSlot; slot++)
				{
					if (!player.HomeRandomRewards.ContainsKey(slot))
					{
						free.Add(slot);
					}
				}
				var rewards = RollRewardRules(new List<int>() { Formula.HomeRandomRewardRuleId }, player.Level);
				// one item a slot: the first that the rule drew
				foreach (var p in rewards)
				{
					var msg = new PlayerHomeRandomRewardMsg() { Slot = free[RandomUtils.Range(0, free.Count)], ItemId = p.Key, Count = p.Value };
					player.AddHomeRandomReward(msg.Slot, msg.ItemId, msg.Count);
					state.Connection.Push(MsgType.PLAYER_HOME_RANDOM_REWARD, msg);
					break;
				}
			}
		}
	}
}
