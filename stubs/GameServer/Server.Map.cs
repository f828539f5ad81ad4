// Stand-in for the game server (not in this code): world-map exploration. A player's exploration
// is a container built from the EC configs with Common's components; the requests run on it and
// the client gets the same changes as pushes (MapStartMsg, MapEntityAdd/Remove, map modifactions).
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	/// <summary>
	/// A player's exploration: the map's container as the server keeps it, the world map's index,
	/// the player's character (0 before it lands), the next free entity id and the progress at the
	/// start.
	/// </summary>
	public class WorldMapState
	{
		public EcContainer Container;
		public int WorldMapIndex;
		public int CharacterId;
		public int NextEntityId;
		public int PreProgress;
		// items that the exploration gave (item index: amount), for its result
		public Dictionary<int, int> AwardDict = new Dictionary<int, int>();
	}

	public partial class Server
	{
		// cells within this Manhattan distance of the character are in its sight
		const int SIGHT = 2;

		// player id: the player's exploration
		public Dictionary<long, WorldMapState> Maps = new Dictionary<long, WorldMapState>();

		void RegisterMapHandlers()
		{
			myPlayerHandlers[ReqType.PLAYER_EXPLORE] = Explore;
			myPlayerHandlers[ReqType.PLAYER_EXPLORE_CREATE_CHARACTER] = ExploreCreateCharacter;
			myPlayerHandlers[ReqType.PLAYER_EXPLORE_MOVE] = ExploreMove;
			myPlayerHandlers[ReqType.PLAYER_WORLD_TRANSFER] = WorldTransfer;
			myPlayerHandlers[ReqType.PLAYER_WORLD_CURE] = WorldCure;
			myPlayerHandlers[ReqType.PLAYER_GET_WORLD_MAP_PROGRESS_REWARD] = GetWorldMapProgressReward;
			myPlayerHandlers[ReqType.PLAYER_EXPLORE_END] = ExploreEnd;
			myPlayerHandlers[ReqType.PLAYER_LEAVE_MAP] = LeaveMap;
		}

		static void Push(PlayerState state, int msgType, GSerializable body)
		{
			if (state.Connection != null)
			{
				state.Connection.Push(msgType, body);
			}
		}

		/// <summary>
		/// A world map of map_world.csv that the player has active, for the food that ExploreCostUI
		/// shows (paid when the character lands); one exploration at a time. Pushes MapStartMsg.
		/// </summary>
		int Explore(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var info = ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(((IntData)request).Val);
			if (info == null)
			{
				return ErrCode.PLAYER_MAP_NOT_EXIST;
			}
			if (!player.IsWorldMapActive(info.Index))
			{
				return ErrCode.PLAYER_WORLD_MAP_NOT_ACTIVE;
			}
			if (Maps.ContainsKey(player.Id))
			{
				return ErrCode.PLAYER_ALREADY_IN_TARGET_MAP;
			}
			if (player.GetItemAmount(Const.FoodId) < Const.ExploreFoodCost)
			{
				return ErrCode.PLAYER_FOOD_NOT_ENOUGH;
			}
			Maps[player.Id] = BuildMap(player, info);
			PushMap(state);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The player's exploration, if there is one (MapStartMsg); a player who connects while
		/// exploring gets it again, while the client connects, and goes back to the map.
		/// </summary>
		void PushMap(PlayerState state)
		{
			WorldMapState map;
			if (Maps.TryGetValue(state.Player.Id, out map))
			{
				Push(state, MsgType.MAP_START, new MapStartMsg()
				{
					Container = map.Container,
					EntityList = new List<EcEntity>(map.Container.EntityDict.Values),
				});
			}
		}

		/// <summary>
		/// The container of the world map's class (EC/container.csv): its root entity (id 1), then
		/// each logic object placed in it (EC/&lt;container&gt;_&lt;id&gt;.json) spawned as the
		/// prefab that its LoEntity names, with that id, on its cell, in the state that the
		/// player's record of the map holds (stage state, active entries; a stage whose state is
		/// below 0 is gone) or else the logic object's; the cells that the player has unlocked.
		/// </summary>
		static WorldMapState BuildMap(Player player, WorldMapInfo info)
		{
			var data = player.GetWorldMapData(info.Index);
			var map = new WorldMapState()
			{
				Container = new EcContainer() { ClassId = info.ClassId },
				WorldMapIndex = info.Index,
				PreProgress = Formula.CalcWorldMapProgress(data),
			};
			var container = map.Container;
			var root = EntityManager.Instance.InstantiateEntity(ContainerManager.Instance.GetInfo(info.ClassId).RootEntityClassId);
			root.Id = 1;
			var entities = new List<EcEntity>() { root };
			foreach (var pair in EntityManager.Instance.InstantiateContainerEntities(info.ClassId))
			{
				var lo = pair.Value;
				var entity = EntityManager.Instance.InstantiateEntity(lo.GetComponent<LoEntityComponent>().Info.ClassId);
				entity.Id = pair.Key;
				var loTransform = lo.GetComponent<LoGridTransformComponent>();
				if (loTransform != null)
				{
					entity.GridTransform._Pos = loTransform.Info.Pos;
					entity.GridTransform._Direction = loTransform.Info.Dir;
				}
				var loStage = lo.GetComponent<LoWorldStageComponent>();
				if (loStage != null)
				{
					int stageState;
					if (!data.EntityStateDict.TryGetValue(entity.Id, out stageState))
					{
						stageState = loStage.Info.State;
					}
					if (stageState < 0)
					{
						continue;
					}
					entity.GetComponent<WorldStageComponent>().State = stageState;
					SetWorldStageLevel(entity, player);
				}
				var loEntry = lo.GetComponent<LoWorldEntryComponent>();
				if (loEntry != null)
				{
					var entry = entity.GetComponent<WorldEntryComponent>();
					entry.Index = loEntry.Info.Index;
					entry.Active = loEntry.Info.Active || data.ActiveEntryList.Contains(entry.Index);
				}
				entities.Add(entity);
			}
			foreach (var pos in data.UnlockPosSet)
			{
				root.GetComponent<GridVisibilityAgentComponent>().UnlockPosSet.Add(pos);
			}
			foreach (var entity in entities)
			{
				entity.Container = container;
				container.EntityDict.Add(entity.Id, entity);
				map.NextEntityId = System.Math.Max(map.NextEntityId, entity.Id + 1);
			}
			container.Id = ++ourLastMapId;
			container.BindInfos();
			container.Start();
			return map;
		}

		// map ids are unique in the process (the tests run servers side by side with one client)
		static long ourLastMapId;

		/// <summary>
		/// The player's exploration of that map id, and its character (null before it lands; with
		/// landed, an exploration whose character has not landed is refused).
		/// </summary>
		int FindMap(PlayerState state, long mapId, out WorldMapState map, out EcEntity character, bool landed = false)
		{
			character = null;
			if (!Maps.TryGetValue(state.Player.Id, out map) || map.Container.Id != mapId)
			{
				return ErrCode.MAP_NOT_EXIST;
			}
			character = map.Container.GetEntity(map.CharacterId);
			return landed && character == null ? ErrCode.MAP_CHARACTER_NOT_CREATED : ErrCode.EC_Success;
		}

		/// <summary>
		/// A new entity of the prefab with the map's next id, not yet in the container.
		/// </summary>
		static EcEntity NewEntity(WorldMapState map, int classId)
		{
			var entity = EntityManager.Instance.InstantiateEntity(classId);
			entity.Id = map.NextEntityId++;
			return entity;
		}

		/// <summary>
		/// The character lands on an active entry of the map (by its index), for the exploration's
		/// food: the prefab that the map's MapCharacterSpawner names, the player's name, realm,
		/// level and props, full hp and the action power of its props. Pushes MapEntityAddMsg and
		/// what the character sees.
		/// </summary>
		int ExploreCreateCharacter(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerMapCreateCharacterRequest)request;
			var player = state.Player;
			int ec = FindMap(state, req.MapId, out var map, out var character);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			if (character != null)
			{
				return ErrCode.MAP_CHARACTER_ALREADY_CREATED;
			}
			var entry = FindEntry(map, e => e.Index == req.EntryIndex);
			if (entry == null)
			{
				return ErrCode.MAP_ENTRY_NOT_EXIST;
			}
			if (!entry.Active)
			{
				return ErrCode.MAP_ENTRY_NOT_ACTIVE;
			}
			if (player.GetItemAmount(Const.FoodId) < Const.ExploreFoodCost)
			{
				return ErrCode.PLAYER_FOOD_NOT_ENOUGH;
			}
			var root = map.Container.RootEntity;
			character = NewEntity(map, root.GetComponent<MapCharacterSpawnerComponent>().Info.CharacterClassId);
			character.GetComponent<CharacterComponent>().Init(player.Id, player.Name, player.Profession, player.Icon, player.Jingjie);
			character.GetComponent<LevelComponent>().Init(player.Level);
			var props = player.CalcProps();
			character.GetComponent<PropComponent>().Init(props, ElementType.None);
			var mapCharacter = character.GetComponent<MapCharacterComponent>();
			mapCharacter.HpPercent = 1f;
			mapCharacter.ActionPower = (int)BattleFormula.GetProp(props, PropType.ActionPower);
			character.GridTransform._Pos = entry.GridTransform.Pos;
			// as the client gets it: not yet run
			var add = new MapEntityAddMsg() { ContainerId = map.Container.Id, Entity = (EcEntity)character.Clone() };
			map.Container.AddEntity(character);
			map.CharacterId = character.Id;
			reply = RemoveItems(player, new Dictionary<int, int>() { { Const.FoodId, Const.ExploreFoodCost } }, SourceOperate.ExploreCost);
			Push(state, MsgType.MAP_ENTITY_ADD, add);
			See(state, map, character.GridTransform.Pos);
			return ErrCode.EC_Success;
		}

		static WorldEntryComponent FindEntry(WorldMapState map, System.Predicate<WorldEntryComponent> match)
		{
			foreach (var entity in map.Container.EntityDict.Values)
			{
				var entry = entity.GetComponent<WorldEntryComponent>();
				if (entry != null && match(entry))
				{
					return entry;
				}
			}
			return null;
		}

		/// <summary>
		/// The cells within sight of pos become in sight, the cells that were in sight and are no
		/// longer become unlocked (GridVisibilityUpdateModifaction on the map's root); the cells seen
		/// for the first time join the player's unlocked cells of the world map
		/// (PlayerWorldMapUpdateData), which count to its progress.
		/// </summary>
		void See(PlayerState state, WorldMapState map, Pos2d pos)
		{
			var root = map.Container.RootEntity;
			var ground = root.GetComponent<GridGroundComponent>();
			var visibility = root.GetComponent<GridVisibilityAgentComponent>();
			var modifaction = new GridVisibilityUpdateModifaction() { EntityId = root.Id };
			foreach (var cell in visibility.InSightPosSet)
			{
				if (Pos2d.Distance(cell, pos) > SIGHT)
				{
					modifaction.PosVisibilityDict[cell] = PosVisibility.Unlock;
				}
			}
			var unlocked = new HashSet<Pos2d>();
			for (int x = pos.X - SIGHT; x <= pos.X + SIGHT; x++)
			{
				for (int y = pos.Y - SIGHT; y <= pos.Y + SIGHT; y++)
				{
					var cell = new Pos2d(x, y);
					if (!ground.InGround(cell) || Pos2d.Distance(cell, pos) > SIGHT)
					{
						continue;
					}
					if (visibility.GetPosVisibility(cell) == PosVisibility.Lock)
					{
						unlocked.Add(cell);
					}
					if (visibility.GetPosVisibility(cell) != PosVisibility.InSight)
					{
						modifaction.PosVisibilityDict[cell] = PosVisibility.InSight;
					}
				}
			}
			RunModifaction(state, map, modifaction);
			if (unlocked.Count > 0)
			{
				state.Player.AddWorldMapUnlockPos(map.WorldMapIndex, unlocked);
				Push(state, MsgType.PLAYER_WORLD_MAP_DATA_UPDATE, new PlayerWorldMapUpdateData()
				{
					MapIndex = map.WorldMapIndex,
					UnlockPosSet = unlocked,
					LockPosSet = new HashSet<Pos2d>(),
				});
			}
		}

		/// <summary>
		/// Runs the modifaction on the server's container and pushes it for the client's.
		/// </summary>
		static void RunModifaction(PlayerState state, WorldMapState map, EcModifaction modifaction)
		{
			map.Container.RunModifaction(modifaction);
			Push(state, MsgType.MAP_MODIFACTION_RUN, new MapModifactionMsg() { ContainerId = map.Container.Id, Modifaction = modifaction });
		}

		/// <summary>
		/// Starts the action entity on the character, as the client does from MapEntityAddMsg
		/// (ActionAgentComponent.StartAction: added and run), then ends it: pushes its add and its
		/// remove (with the reason when one is given).
		/// </summary>
		static void RunAction(PlayerState state, WorldMapState map, EcEntity character, EcEntity action, MySerializable removeData)
		{
			action.GetComponent<ActionComponent>().ApplyId = character.Id;
			// as the client gets it: not yet run
			var add = new MapEntityAddMsg() { ContainerId = map.Container.Id, Entity = (EcEntity)action.Clone() };
			character.GetComponent<ActionAgentComponent>().StartAction(action.GetComponent<ActionComponent>());
			map.Container.RemoveEntityImmediate(action, removeData);
			Push(state, MsgType.MAP_ENTITY_ADD, add);
			Push(state, MsgType.MAP_ENTITY_REMOVE, new MapEntityRemoveMsg() { ContainerId = map.Container.Id, EntityId = action.Id, UserData = removeData });
		}

		/// <summary>
		/// The character walks the path: it starts on the character's cell, goes a cell a step over
		/// cells that the character can stand on, and is no longer than the shortest path that
		/// AStarUtils finds. Each step costs MoveActionPower; the walk stops where the action power
		/// runs out (the explore action removed with ACTION_POWER_NOT_ENOUGH), and without power for
		/// a step the move is refused. The explore action's entity carries the path walked.
		/// </summary>
		int ExploreMove(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerMapMoveRequest)request;
			int ec = FindMap(state, req.MapId, out var map, out var character, true);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			var path = req.Path;
			if (path == null || path.Count < 2 || path[0] != character.GridTransform.Pos)
			{
				return ErrCode.WORLD_START_POS_WRONG;
			}
			var mover = character.GetComponent<GridMoverComponent>();
			for (int i = 1; i < path.Count; i++)
			{
				if (Pos2d.Distance(path[i - 1], path[i]) != 1 || !mover.CanStand(path[i]))
				{
					return ErrCode.MAP_POS_CANNOT_STAND;
				}
			}
			var shortest = mover.FindPath(path[path.Count - 1], 0, true);
			if (shortest == null || path.Count > shortest.Count)
			{
				return ErrCode.WORLD_EXPLORE_MOVE_PATH_LENGTH;
			}
			var agent = character.GetComponent<ActionAgentComponent>();
			if (!agent.CanStart(ActionType.Explore))
			{
				return ErrCode.MAP_MOVE_ACTION_DISCARD;
			}
			int power = character.GetComponent<MapCharacterComponent>().ActionPower;
			int steps = 0;
			while (steps < path.Count - 1 && power >= Const.MoveActionPower)
			{
				power -= Const.MoveActionPower;
				steps++;
			}
			if (steps == 0)
			{
				return ErrCode.ACTION_POWER_NOT_ENOUGH;
			}
			var action = NewEntity(map, Const.ExploreActionId);
			action.GetComponent<ActionExploreMoveComponent>().Path = path.GetRange(0, steps + 1);
			RunAction(state, map, character, action, steps < path.Count - 1 ? new RemoveDataErrorCode() { ErrCode = ErrCode.ACTION_POWER_NOT_ENOUGH } : null);
			RunModifaction(state, map, new ActionPowerUpdateModifaction() { EntityId = character.Id, ActionPower = power });
			See(state, map, character.GridTransform.Pos);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The character goes to an active entry of the map (the entry's entity id), as the
		/// transfer action (Const.WorldTranserActionId) that puts it on the entry's cell.
		/// </summary>
		int WorldTransfer(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerWorldTransferRequest)request;
			int ec = FindMap(state, req.MapId, out var map, out var character, true);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			var target = map.Container.GetEntity(req.EntryId);
			var entry = target != null ? target.GetComponent<WorldEntryComponent>() : null;
			if (entry == null)
			{
				return ErrCode.MAP_ENTRY_NOT_EXIST;
			}
			if (!entry.Active)
			{
				return ErrCode.MAP_ENTRY_NOT_ACTIVE;
			}
			var action = NewEntity(map, Const.WorldTranserActionId);
			action.GetComponent<ActionTransferComponent>().Pos = target.GridTransform.Pos;
			RunAction(state, map, character, action, null);
			See(state, map, character.GridTransform.Pos);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The character's hp back to full for Const.CureActionPower action power, as WorldCurePanel
		/// shows it; refused at full hp.
		/// </summary>
		int WorldCure(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			int ec = FindMap(state, ((LongData)request).Val, out var map, out var character, true);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			var mapCharacter = character.GetComponent<MapCharacterComponent>();
			if (mapCharacter.HpPercent >= 1f)
			{
				return ErrCode.WORLD_CURE_NO_NEED;
			}
			if (mapCharacter.ActionPower < Const.CureActionPower)
			{
				return ErrCode.ACTION_POWER_NOT_ENOUGH;
			}
			RunModifaction(state, map, new ExploreHpUpdateModifaction() { EntityId = character.Id, HpPercent = 1f });
			RunModifaction(state, map, new ActionPowerUpdateModifaction() { EntityId = character.Id, ActionPower = mapCharacter.ActionPower - Const.CureActionPower });
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The item that map_world.csv names for a progress of the world map, once the player's
		/// progress there has reached it (Player.CanGetProgressReward).
		/// </summary>
		int GetWorldMapProgressReward(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerGetWorldMapProgressRewardRequest)request;
			var player = state.Player;
			var info = ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(req.MapIndex);
			int itemId;
			if (info == null || !info.ProgressReward.TryGetValue(req.Progress, out itemId) || !player.CanGetProgressReward(req.MapIndex, req.Progress))
			{
				return ErrCode.REQUEST_ERROR;
			}
			player.SetMapWorldProgressRewardGot(req.MapIndex, req.Progress);
			GiveAward(state, new Dictionary<int, int>() { { itemId, 1 } }, SourceOperate.WorldProgress);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The exploration's result (WorldExploreEndMsg: its awards and their score, the world
		/// map's progress before and now), then the map is gone (MapLeave).
		/// </summary>
		int ExploreEnd(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			int ec = FindMap(state, ((LongData)request).Val, out var map, out _);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			var player = state.Player;
			var msg = new WorldExploreEndMsg()
			{
				WorldMapIndex = map.WorldMapIndex,
				Score = Formula.CalcExploreScore(map.AwardDict, player),
				MapId = map.Container.Id,
				Progress = Formula.CalcWorldMapProgress(player.GetWorldMapData(map.WorldMapIndex)),
				PreProgress = map.PreProgress,
				AwardDict = map.AwardDict,
			};
			if (msg.Score > player.GetWorldMapScoreRecord(map.WorldMapIndex))
			{
				player.SetWorldMapScoreRecord(map.WorldMapIndex, msg.Score);
			}
			Push(state, MsgType.MAP_EXPLORE_END, msg);
			return LeaveMap(state, request, out reply);
		}

		/// <summary>
		/// The exploration is dropped and the client told (MapLeave).
		/// </summary>
		int LeaveMap(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			int ec = FindMap(state, ((LongData)request).Val, out var map, out _);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			Maps.Remove(state.Player.Id);
			Push(state, MsgType.MAP_LEAVE, new LongData() { Val = map.Container.Id });
			return ErrCode.EC_Success;
		}
	}
}
