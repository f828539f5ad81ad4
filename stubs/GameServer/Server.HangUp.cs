// Stand-in for the game server (not in this code): travel, hang-up rewards and fast hang-up. The
// player's hang-up (Player.HangUpData) runs on the server's clock with Common's own Player methods;
// what it gathers is counted from the tables when it is taken.
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// The Common code that these handlers run (Player's hang-up and self-growing items) reads
		/// TimeManager: it is set to the server's clock (GameData.Now, which a test moves on) first.
		/// </summary>
		static void SyncClock()
		{
			TimeManager.Instance.HandleServerTime(GameData.Now(), true);
		}

		static void PushHangUpData(PlayerState state)
		{
			state.Connection?.Push(MsgType.PLAYER_HANG_UP_DATA_UPDATE, new PlayerHangUpDataUpdateMsg() { HangUpData = state.Player.HangUpData });
		}

		/// <summary>
		/// From home onto a world map that the player has (Player.StartTravel: the home's time
		/// settled, travel on that map from now, jingli drained while it lasts). The client does the
		/// same on the reply; no hang-up data is pushed here, as a push goes out before the reply and
		/// the client's StartTravel would then settle a travel of no time.
		/// </summary>
		int StartTravel(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var mapIndex = ((PlayerStartTravelRequest)request).mapIndex;
			if (player.PlayerStatus != PlayerStatus.Home)
			{
				return ErrCode.PLAYER_NOT_AT_HOME;
			}
			if (!player.IsWorldMapActive(mapIndex))
			{
				return ErrCode.PLAYER_WORLD_MAP_NOT_ACTIVE;
			}
			SyncClock();
			player.StartTravel(mapIndex);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// Back home (Player.EndTravel): the travel's time is kept in HangUpData.TravelData until its
		/// rewards are taken; the client hears of it by PLAYER_END_TRAVEL and the new hang-up data.
		/// </summary>
		int EndTravel(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			if (player.PlayerStatus != PlayerStatus.Travel)
			{
				return ErrCode.PLAYER_NOT_IN_THE_TRAVEL;
			}
			SyncClock();
			player.EndTravel();
			state.Connection?.Push(MsgType.PLAYER_END_TRAVEL, null);
			PushHangUpData(state);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// Gives what the hang-up gathered so far (HangUpRewards) as a PlayerAwardMsg and starts the
		/// hang-up again (Player.ClearHangUpData); with nothing whole to take yet, an empty award and
		/// the hang-up runs on.
		/// </summary>
		int GetHangUpReward(PlayerState state, object request, out GSerializable reply)
		{
			var player = state.Player;
			SyncClock();
			var rewards = HangUpRewards(player);
			if (rewards.Count == 0)
			{
				reply = new PlayerAwardMsg() { SourceData = new AwardSourceData() { SourceOperate = SourceOperate.HangUp } };
				return ErrCode.EC_Success;
			}
			reply = GiveItems(player, rewards, SourceOperate.HangUp);
			player.ClearHangUpData();
			PushHangUpData(state);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The whole items (id: count) that the hang-up gathered up to now: the home's part
		/// (HomeReward, and HomeTotalSeconds with the time at home since HangUpStartTime at the
		/// hourly rates of the player's props HangUpExpAddSpeed and HangUpGanwuAddSpeed), and each
		/// travel's part (its seconds, and the time on the travel's map since HangUpStartTime, at the
		/// hourly rates of map_world_hang_up.csv for the player's progress on that map).
		/// </summary>
		static Dictionary<int, int> HangUpRewards(Player player)
		{
			var data = player.HangUpData;
			var elapsed = TimeManager.Instance.CalcTimeElapsed(data.HangUpStartTime);
			var counts = new Dictionary<int, float>();
			foreach (var p in data.HomeReward)
			{
				AddReward(counts, p.Key, p.Value);
			}
			float homeHours = Formula.SecondToHour(data.HomeTotalSeconds + (data.HangUpType == HangUpType.Home ? elapsed : 0));
			var props = player.CalcProps();
			AddReward(counts, Const.PlayerExpItemId, BattleFormula.GetProp(props, PropType.HangUpExpAddSpeed) * homeHours);
			AddReward(counts, Const.GanwuId, BattleFormula.GetProp(props, PropType.HangUpGanwuAddSpeed) * homeHours);
			var travels = new List<PlayerTravelData>(data.TravelData);
			if (data.HangUpType == HangUpType.Travel)
			{
				travels.Add(new PlayerTravelData() { MapIndex = data.HangUpMapIndex, HangUpTotalSeconds = elapsed });
			}
			var mapParser = ConfigManager.Instance.GetParser<WorldMapInfoParser>();
			foreach (var travel in travels)
			{
				var progress = Formula.CalcWorldMapProgress(player.GetWorldMapData(travel.MapIndex));
				var rates = mapParser.Get(travel.MapIndex).GetHangUpReward(progress);
				if (rates == null)
				{
					continue;
				}
				foreach (var rate in rates)
				{
					AddReward(counts, rate.Key, rate.Value * Formula.SecondToHour(travel.HangUpTotalSeconds));
				}
			}
			var rewards = new Dictionary<int, int>();
			foreach (var p in counts)
			{
				if ((int)p.Value > 0)
				{
					rewards.Add(p.Key, (int)p.Value);
				}
			}
			return rewards;
		}

		static void AddReward(Dictionary<int, float> counts, int id, float count)
		{
			float had;
			counts.TryGetValue(id, out had);
			counts[id] = had + count;
		}

		/// <summary>
		/// A fixed span of home hang-up at once (Formula.FirstFastHangUpHomeSeconds the first time,
		/// then FastHangUpSeconds), taken with HangUpRewardPanel: free Formula.DayFreeFastHangUpTimes a
		/// day, then one Const.FastHangUpItemId each. The fruit tree and the home's random rewards are
		/// moved on as OperPlayerFastHangUp does on the client.
		/// </summary>
		int FastHangUp(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var data = player.FastHangUpData;
			SyncClock();
			if (TimeManager.CalcDaysUtc(data.LastFastHangUpTime, GameData.Now()) > 0)
			{
				data.TodayFastHangUpCount = 0;
			}
			if (data.TodayFastHangUpCount >= Formula.DayFreeFastHangUpTimes)
			{
				if (!player.HasItem(Const.FastHangUpItemId, 1))
				{
					return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
				}
				reply = RemoveItems(player, new Dictionary<int, int>() { { Const.FastHangUpItemId, 1 } }, SourceOperate.FastHangUp);
			}
			bool first = data.FastHangUpCount == 0;
			player.AddHomeHangUpReward(first ? Formula.FirstFastHangUpHomeSeconds : Formula.FastHangUpSeconds);
			var fruit = player.GetItemById(Const.FruitId)?.GetParam<ItemParamAutoIncrease>();
			if (fruit != null)
			{
				fruit.LastUpdateTime = TimeManager.AddSeconds(fruit.LastUpdateTime, -(first ? Formula.FirstFastHangUpFruitTreeSeconds : Formula.FastHangUpSeconds));
			}
			player.LastHomeRandomRewardRefreshTime = TimeManager.AddSeconds(player.LastHomeRandomRewardRefreshTime, -(first ? Formula.FirstFastHangUpHomeRandomRewardSeconds : Formula.FastHangUpSeconds));
			data.TodayFastHangUpCount++;
			data.FastHangUpCount++;
			data.LastFastHangUpTime = GameData.Now();
			PushHangUpData(state);
			return ErrCode.EC_Success;
		}
	}
}
