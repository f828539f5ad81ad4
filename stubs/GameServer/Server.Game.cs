// Stand-in for the game server (not in this code): the stage battles. A stage started by the
// player (PLAYER_START_STAGE) becomes a game (GameBattle) pushed as GameStartMsg; the client's
// PLAYER_GAME_START runs it to its end and gets the rounds, the result, the awards and the game's
// end; PLAYER_LEAVE_GAME drops a game that has not ended.
using System;
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		// each player's game (by player id), until it ends or the player leaves it
		public Dictionary<long, GameBattle> myGames = new Dictionary<long, GameBattle>();
		private long myLastGameId;
		private Random myGameRandom = new Random();

		/// <summary>
		/// A stage that the player may start by itself: it exists, its previous stage is done, it
		/// is started by the player the first time (FirstUserStart) or again (RepeatUserStart, at
		/// most Repeat times more unless Repeat is -1), its function is open (function_limit.csv,
		/// by the stage's type) and the player has its cost (FirstCost / RepeatCost), which goes.
		/// The stage's game replaces any game that the player had; it is pushed (GameStartMsg).
		/// </summary>
		int StartStage(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var stage = ConfigManager.Instance.GetParser<StageInfoParser>().Get(((PlayerStartStageRequest)request).StageId);
			if (stage == null)
			{
				return ErrCode.PLAYER_STAGE_NOT_EXIST;
			}
			int count = player.GetStageCount(stage.Id);
			if (stage.PreStage > 0 && player.GetStageCount(stage.PreStage) == 0)
			{
				return ErrCode.PLAYER_STAGE_NOT_AVAILABLE;
			}
			FunctionType function;
			if (Enum.TryParse(stage.Type.ToString(), out function)
				&& ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().IsLimit(player, function, 0, 0))
			{
				return ErrCode.PLAYER_STAGE_NOT_AVAILABLE;
			}
			if (!(count == 0 ? stage.FirstUserStart : stage.RepeatUserStart))
			{
				return ErrCode.PLAYER_STAGE_NOT_ALLOW_USER_START;
			}
			if (count > 0 && stage.Repeat >= 0 && count > stage.Repeat)
			{
				return ErrCode.PLAYER_STAGE_REPEAT_COUNT_FULL;
			}
			var cost = count == 0 ? stage.FirstCost : stage.RepeatCost;
			if (cost != null && !player.HasItems(cost))
			{
				return ErrCode.PLAYER_STAGE_COST_NOT_ENOUGH;
			}
			if (cost != null && cost.Count > 0)
			{
				reply = RemoveItems(player, cost, SourceOperate.StageStart);
			}
			StartGame(state, stage);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The stage's game replaces any game that the player had; it is pushed (PushGame).
		/// </summary>
		GameBattle StartGame(PlayerState state, StageInfo stage)
		{
			var battle = GameBattle.Create(state.Player, stage, ++myLastGameId);
			myGames[state.Player.Id] = battle;
			PushGame(state);
			return battle;
		}

		/// <summary>
		/// The player's game, if there is one (GameStartMsg); a player who connects while in a game
		/// gets it again, while the client connects, and goes back to the game.
		/// </summary>
		void PushGame(PlayerState state)
		{
			GameBattle battle;
			if (myGames.TryGetValue(state.Player.Id, out battle))
			{
				state.Connection.Push(MsgType.GAME_START, new GameStartMsg()
				{
					EntityList = new List<EcEntity>(battle.Container.EntityDict.Values),
					Container = battle.Container,
					Faction = battle.Faction,
				});
			}
		}

		/// <summary>
		/// Runs the player's game to its end (GameBattle.Run, at most Const.GameMaxRound rounds) and
		/// pushes each round, the result, for a win the stage's awards (FirstAwards the first time,
		/// else RepeatAwards, rolled by reward_rule.csv at the stage's level) and the stage done
		/// (its count raised), for a loss its FaildReward, then the game's end.
		/// </summary>
		int GameStart(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			GameBattle battle;
			if (!myGames.TryGetValue(state.Player.Id, out battle) || battle.Container.Id != ((LongData)request).Val)
			{
				return ErrCode.GAME_NOT_EXIST;
			}
			if (battle.Started)
			{
				return ErrCode.GAME_END;
			}
			// a debug game has no turns of its own unless its debug center turns the AI on
			var debugCenter = battle.Root.GetComponent<GameComponent>().DebugCenter;
			if (debugCenter != null && !debugCenter.Settings.AiOn)
			{
				battle.Started = true;
				return ErrCode.EC_Success;
			}
			var connection = state.Connection;
			foreach (var round in battle.Run(Const.GameMaxRound))
			{
				connection.Push(MsgType.GAME_ROUND, round);
			}
			myGames.Remove(state.Player.Id);
			var player = state.Player;
			var stage = battle.Stage;
			connection.Push(MsgType.PLAYER_GAME_RESULT, new GameResultMsg() { Win = battle.Win });
			Dictionary<int, int> items;
			if (battle.Win)
			{
				items = RollRewardRules(player.GetStageCount(stage.Id) == 0 ? stage.FirstAwards : stage.RepeatAwards, (int)stage.Level);
			}
			else
			{
				items = stage.FaildReward ?? new Dictionary<int, int>();
			}
			if (items.Count > 0)
			{
				// the client's end screen takes the award of this game (AsGameEnd)
				var award = GiveItems(player, items, SourceOperate.GameEnd);
				award.SourceData = new AsGameEnd() { SourceOperate = SourceOperate.GameEnd, GameId = battle.Container.Id };
				connection.Push(MsgType.PLAYER_AWARD, award);
			}
			if (battle.Win)
			{
				player.SetStageCount(stage.Id, player.GetStageCount(stage.Id) + 1);
				var layer = stage.PartInfo as StagePartInfoDemonBattlefield;
				if (layer != null)
				{
					player.DemonBattlefieldLayer = layer.Layer;
				}
				connection.Push(MsgType.PLAYER_STAGE_COMPLETE, new IntData() { Val = stage.Id });
				TaskProgress(state, "StageComplete", 1, stage.Id.ToString());
			}
			WorldStageGameEnd(state, battle);
			connection.Push(MsgType.GAME_DESTROY, new LongData() { Val = battle.Container.Id });
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// Drops the player's game of that id (one that has ended is gone already).
		/// </summary>
		int LeaveGame(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			GameBattle battle;
			if (!myGames.TryGetValue(state.Player.Id, out battle) || battle.Container.Id != ((LongData)request).Val)
			{
				return ErrCode.GAME_NOT_EXIST;
			}
			myGames.Remove(state.Player.Id);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The items of reward rules: each rule (reward_rule_level.csv may name another for the
		/// level) gives with its Percent one of its ids picked by weight, the count at the same
		/// place of CountList (or its only count), times the level number of LevelCountId if it
		/// names one.
		/// </summary>
		Dictionary<int, int> RollRewardRules(List<int> rules, int level)
		{
			var items = new Dictionary<int, int>();
			var parser = ConfigManager.Instance.GetParser<RewardRuleInfoParser>();
			foreach (var ruleId in rules ?? new List<int>())
			{
				var rule = parser.Get(ruleId, level);
				if (rule == null || myGameRandom.NextDouble() >= rule.Percent)
				{
					continue;
				}
				int index = rule.Selector.SelectIndexByWeight();
				float count = rule.CountList[Math.Min(index, rule.CountList.Count - 1)];
				if (rule.LevelCountId != null && rule.LevelCountId.Count > 0)
				{
					count *= ConfigManager.Instance.GetParser<LevelNumberParser>().GetNumber(rule.LevelCountId[0], level);
				}
				int id = rule.IdList[index];
				items.TryGetValue(id, out var had);
				items[id] = had + (int)count;
			}
			return items;
		}
	}
}
