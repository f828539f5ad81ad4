// Stand-in for the game server (not in this code): the world stages on the map. A stage's sub state
// names its behaviour and conditions (WorldStageComponent); the requests run that behaviour on the
// map's container, then the stage's StageResult* components at the behaviour's index are applied to
// the container and the player and sent as the map's modifactions, entity adds/removes and awards.
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	/// <summary>
	/// The world stage whose game a player is fighting: its map, its entity and the behaviour's index.
	/// </summary>
	public class WorldStageGame
	{
		public long MapId;
		public int EntityId;
		public int CompIndex;
	}

	public partial class Server
	{
		// game id: the world stage that started it, for its results when the game is won
		private Dictionary<long, WorldStageGame> myWorldStageGames = new Dictionary<long, WorldStageGame>();

		/// <summary>
		/// A battle stage: its game is the stage of stage.csv that the battle names, built and pushed
		/// as PLAYER_START_STAGE builds it; its results follow when the game is won.
		/// </summary>
		int StageBattle(PlayerState state, object request, out GSerializable reply)
		{
			var req = (PlayerStageBattleRequest)request;
			return RunStage(state, req.MapId, req.EntityId, req.Index, out reply, beh => beh is StageBehBattleComponent, ErrCode.WORLD_STAGE_NOT_BATTLEABLE);
		}

		/// <summary>
		/// A stage of the kinds that IStageBehStage marks: a stage of stage.csv entered as its game
		/// (StageBehStage, StageBehStageMa, StageBehStageMaFix; the results follow when the game is
		/// won), or a submit (StageBehSubmit: its items go from the bag, then the results follow).
		/// </summary>
		int StageStage(PlayerState state, object request, out GSerializable reply)
		{
			var req = (PlayerStageStageRequest)request;
			return RunStage(state, req.MapId, req.EntityId, req.Index, out reply, beh => beh is IStageBehStage, ErrCode.WORLD_STAGE_BEHAVIOUR_NOT_EXIST);
		}

		/// <summary>
		/// A touch stage: its results follow at once.
		/// </summary>
		int StageTouch(PlayerState state, object request, out GSerializable reply)
		{
			var req = (PlayerStageTouchRequest)request;
			return RunStage(state, req.MapId, req.EntityId, req.Index, out reply, beh => beh is StageBehTouchComponent, ErrCode.WORLD_STAGE_NOT_TOUCHABLE);
		}

		/// <summary>
		/// The sub state (index) of the stage's current state, run by the character: the stage is on
		/// the map and active, the character has landed and stands in its interactive range, the sub
		/// state's behaviour is of the request's kind, its conditions pass
		/// (WorldStageComponent.CheckCondition on the character; the level condition is the one there
		/// is), the character has the behaviour's action power and, for a submit, the player has its
		/// items. The action power goes (ActionPowerUpdateModifaction), then the behaviour runs.
		/// </summary>
		int RunStage(PlayerState state, long mapId, int entityId, int index, out GSerializable reply, System.Predicate<EcComponent> kind, int wrongKind)
		{
			reply = null;
			int ec = FindMap(state, mapId, out var map, out var character, true);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			var entity = map.Container.GetEntity(entityId);
			var stage = entity != null ? entity.GetComponent<WorldStageComponent>() : null;
			if (stage == null)
			{
				return ErrCode.WORLD_STAGE_NOT_EXIST;
			}
			if (!stage.IsActive())
			{
				return ErrCode.WORLD_STAGE_NOT_ACTIVED;
			}
			if (!stage.InInteractiveRange(character.GridTransform.Pos))
			{
				return ErrCode.WORLD_CHARACTER_NOT_IN_RANGE;
			}
			var beh = stage.GetStateBehaviourComponent(index);
			if (beh.Item1 == null)
			{
				return ErrCode.WORLD_STAGE_BEHAVIOUR_NOT_EXIST;
			}
			if (!kind(beh.Item1))
			{
				return wrongKind;
			}
			if (!stage.CheckCondition(character, index))
			{
				return ErrCode.PLAYER_LEVEL_NOT_ENOUGH;
			}
			var info = ((StageBehaviourComponentInfo)beh.Item1._Info).GetStageBehInfo(beh.Item2);
			var mapCharacter = character.GetComponent<MapCharacterComponent>();
			if (info == null)
			{
				return ErrCode.WORLD_STAGE_BEHAVIOUR_NOT_EXIST;
			}
			if (mapCharacter.ActionPower < info.ActionPower)
			{
				return ErrCode.ACTION_POWER_NOT_ENOUGH;
			}
			var submit = info as StageBehSubmitInfo;
			if (submit != null && !state.Player.HasItems(submit.Items))
			{
				return ErrCode.WORLD_STAGE_SUBMIT_NOT_MATCH;
			}
			int stageId = info is StageBehStageInfo ? ((StageBehStageInfo)info).StageId : info is StageBehBattleInfo ? ((StageBehBattleInfo)info).StageId : 0;
			var stageInfo = ConfigManager.Instance.GetParser<StageInfoParser>().Get(stageId);
			if (submit == null && !(beh.Item1 is StageBehTouchComponent) && stageInfo == null)
			{
				return ErrCode.PLAYER_STAGE_NOT_EXIST;
			}
			if (info.ActionPower > 0)
			{
				RunModifaction(state, map, new ActionPowerUpdateModifaction() { EntityId = character.Id, ActionPower = mapCharacter.ActionPower - info.ActionPower });
			}
			if (submit != null && submit.Items.Count > 0)
			{
				var removed = RemoveItems(state.Player, submit.Items, SourceOperate.WorldSubmitCost);
				Push(state, MsgType.PLAYER_REMOVE_ITEM, new PlayerRemoveItemsMsg() { Items = removed.Items, SourceData = removed.SourceData });
			}
			if (stageInfo != null)
			{
				var battle = StartGame(state, stageInfo);
				myWorldStageGames[battle.Container.Id] = new WorldStageGame() { MapId = mapId, EntityId = entityId, CompIndex = beh.Item2 };
				return ErrCode.EC_Success;
			}
			ApplyStageResults(state, map, character, entity, beh.Item2);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// A game that a world stage started has ended: won, it brings that stage's results into the
		/// map, if the player is still exploring it and the stage is still there; lost, nothing follows.
		/// </summary>
		void WorldStageGameEnd(PlayerState state, GameBattle battle)
		{
			WorldStageGame game;
			if (!myWorldStageGames.TryGetValue(battle.Container.Id, out game))
			{
				return;
			}
			myWorldStageGames.Remove(battle.Container.Id);
			if (!battle.Win)
			{
				return;
			}
			if (FindMap(state, game.MapId, out var map, out var character, true) != ErrCode.EC_Success)
			{
				return;
			}
			var entity = map.Container.GetEntity(game.EntityId);
			if (entity != null)
			{
				ApplyStageResults(state, map, character, entity, game.CompIndex);
			}
		}

		/// <summary>
		/// Each StageResult* component of the stage that the shipped stages use, at the behaviour's
		/// index: awards (reward rules rolled at the stage's level) to the player as the stage's award
		/// (AsMapEntity), the stage's own new state (kept in the player's record of the map), the
		/// character's hp percent (kept within 0 and 1), cells' visibility, world maps activated; then
		/// the stage destroyed.
		/// </summary>
		void ApplyStageResults(PlayerState state, WorldMapState map, EcEntity character, EcEntity entity, int index)
		{
			var player = state.Player;
			var mapCharacter = character.GetComponent<MapCharacterComponent>();
			bool destroy = false;
			var awards = new Dictionary<int, int>();
			foreach (var comp in entity.ComponentList)
			{
				if (comp is StageResultAwardComponent award)
				{
					var level = entity.GetComponent<LevelComponent>();
					if (index < award.Info.AwardInfoList.Count)
					{
						foreach (var p in RollRewardRules(award.Info.AwardInfoList[index].Awards, level != null ? (int)level.Level : player.Level))
						{
							awards.TryGetValue(p.Key, out var had);
							awards[p.Key] = had + p.Value;
						}
					}
				}
				else if (comp is StageResultSelfStateUpdateComponent self && index < self.Info.StateList.Count)
				{
					SetStageState(state, map, entity, self.Info.StateList[index]);
				}
				else if (comp is StageResultModifyHpPercentComponent hp && index < hp.Info.HpPercentList.Count)
				{
					float percent = System.Math.Min(1f, System.Math.Max(0f, mapCharacter.HpPercent + hp.Info.HpPercentList[index]));
					RunModifaction(state, map, new ExploreHpUpdateModifaction() { EntityId = character.Id, HpPercent = percent });
				}
				else if (comp is StageResultPosVisibilityComponent visibility && index < visibility.Info.PosVisibilityInfoList.Count)
				{
					var info = visibility.Info.PosVisibilityInfoList[index];
					var modifaction = new GridVisibilityUpdateModifaction() { EntityId = map.Container.RootEntity.Id };
					foreach (var pos in info.PosList)
					{
						modifaction.PosVisibilityDict[pos] = info.Visibility;
					}
					RunModifaction(state, map, modifaction);
					var posSet = new HashSet<Pos2d>(info.PosList);
					bool locked = info.Visibility == PosVisibility.Lock;
					if (locked)
					{
						player.RemoveWorldMapUnlockPos(map.WorldMapIndex, posSet);
					}
					else
					{
						player.AddWorldMapUnlockPos(map.WorldMapIndex, posSet);
					}
					Push(state, MsgType.PLAYER_WORLD_MAP_DATA_UPDATE, new PlayerWorldMapUpdateData()
					{
						MapIndex = map.WorldMapIndex,
						UnlockPosSet = locked ? new HashSet<Pos2d>() : posSet,
						LockPosSet = locked ? posSet : new HashSet<Pos2d>(),
					});
				}
				else if (comp is StageResultActiveWorldMapComponent active && index < active.Info.WorldMapIndexList.Count)
				{
					int mapIndex = active.Info.WorldMapIndexList[index];
					if (!player.IsWorldMapActive(mapIndex))
					{
						player.ActiveWorldMap(mapIndex);
						Push(state, MsgType.PLAYER_WORLD_MAP_DATA_ADD, player.GetWorldMapData(mapIndex));
					}
				}
				else if (comp is StageResultDestroyComponent)
				{
					destroy = true;
				}
			}
			// the exploration's result counts them by item index
			if (awards.Count > 0)
			{
				var msg = GiveItems(player, awards, SourceOperate.WorldStageAward);
				msg.SourceData = new AsMapEntity() { SourceOperate = SourceOperate.WorldStageAward, MapId = map.Container.Id, Pos = entity.GridTransform.Pos };
				foreach (var data in msg.DataList)
				{
					map.AwardDict.TryGetValue(data.Index, out var had);
					map.AwardDict[data.Index] = had + data.Amount;
				}
				Push(state, MsgType.PLAYER_AWARD, msg);
			}
			if (destroy)
			{
				map.Container.RemoveEntityImmediate(entity);
				UpdateMapRecord(state, map, new Dictionary<int, int>() { { entity.Id, -1 } });
				Push(state, MsgType.MAP_ENTITY_REMOVE, new MapEntityRemoveMsg() { ContainerId = map.Container.Id, EntityId = entity.Id });
			}
		}

		/// <summary>
		/// A world stage with a level (LevelComponent) is at the level of the stage of stage.csv that
		/// its first stage behaviour names (the level its awards are rolled at), else at the player's.
		/// </summary>
		static void SetWorldStageLevel(EcEntity entity, Player player)
		{
			var level = entity.GetComponent<LevelComponent>();
			if (level == null)
			{
				return;
			}
			var beh = entity.GetComponent<StageBehStageComponent>();
			var stage = beh != null && beh.Info.StageInfoList.Count > 0 ? ConfigManager.Instance.GetParser<StageInfoParser>().Get(beh.Info.StageInfoList[0].StageId) : null;
			level.Level = stage != null ? stage.Level : player.Level;
		}

		/// <summary>
		/// The stage's new state, on the container (StageStateUpdateModifaction) and in the player's
		/// record of the map.
		/// </summary>
		void SetStageState(PlayerState state, WorldMapState map, EcEntity entity, int stageState)
		{
			RunModifaction(state, map, new StageStateUpdateModifaction() { EntityId = entity.Id, State = stageState });
			UpdateMapRecord(state, map, new Dictionary<int, int>() { { entity.Id, stageState } });
		}

		/// <summary>
		/// Stage states (entity id: state, below 0 gone) into the player's record of the map, and to
		/// the client (PlayerWorldMapUpdateData).
		/// </summary>
		static void UpdateMapRecord(PlayerState state, WorldMapState map, Dictionary<int, int> stageStates)
		{
			state.Player.UpdateWorldMapData(map.WorldMapIndex, stageStates, null);
			Push(state, MsgType.PLAYER_WORLD_MAP_DATA_UPDATE, new PlayerWorldMapUpdateData()
			{
				MapIndex = map.WorldMapIndex,
				StageStateDict = stageStates,
				UnlockPosSet = new HashSet<Pos2d>(),
				LockPosSet = new HashSet<Pos2d>(),
			});
		}
	}
}
