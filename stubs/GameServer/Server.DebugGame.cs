// Stand-in for the game server (not in this code): the GM's debug game (PLAYER_START_DEBUG_GAME).
// It is a game of the container Const.DebugGameClassId, whose root carries GameDebugCenterComponent:
// the player's character and a monster to cast at, with no turns of their own while the debug
// center's AI is off. The GM moves an entity of it, has it cast a skill or changes its equipment;
// each change is applied to the server's game and pushed as one round (GAME_ROUND) that the client
// replays as it replays a battle's.
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		// the debug game's target: a monster of the stage tables, facing the player's character
		const int DEBUG_MONSTER_ID = 32001;

		/// <summary>
		/// The debug game becomes the player's game (pushed as GameStartMsg): the player's
		/// character at (1,1) facing right and a monster of the player's level at (5,1) facing it.
		/// </summary>
		int StartDebugGame(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var stage = new StageInfo()
			{
				GameId = Const.DebugGameClassId,
				Level = state.Player.Level,
				Monsters = new List<GameMonsterInfo>() { new GameMonsterInfo() { Id = DEBUG_MONSTER_ID, Pos = new Pos2d(5, 1), Rot = Direction.Left } },
				FactionInfoList = new List<FactionInfo>() { new FactionInfo() { Faction = GameBattle.PLAYER_FACTION, EntryPosList = { new Pos2d(1, 1) }, EntryDirList = { Direction.Right } } },
			};
			myGames[state.Player.Id] = GameBattle.Create(state.Player, stage, ++myLastGameId);
			PushGame(state);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The player's debug game and the entity of it with that component, or the error: no
		/// debug game (GAME_NOT_EXIST), no such entity (GAME_ENTITY_NOT_EXIST).
		/// </summary>
		int FindDebugEntity<T>(PlayerState state, int entityId, out GameBattle battle, out EcEntity entity) where T : EcComponent
		{
			entity = null;
			if (!myGames.TryGetValue(state.Player.Id, out battle) || !battle.Root.GetComponent<GameComponent>().IsDebugGame())
			{
				return ErrCode.GAME_NOT_EXIST;
			}
			entity = battle.Container.GetEntity(entityId);
			return entity == null || entity.GetComponent<T>() == null ? ErrCode.GAME_ENTITY_NOT_EXIST : ErrCode.EC_Success;
		}

		/// <summary>
		/// The entity walks straight to a cell of the ground that it can stand on
		/// (GridMoverComponent.CanStand, else GAME_POS_CANNOT_STAND): a grid move action
		/// (EC 22003) from its cell to that one, gone after Const.GameMoveTime.
		/// </summary>
		int DebugMove(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerDebugMoveRequest)request;
			GameBattle battle;
			EcEntity entity;
			int ec = FindDebugEntity<GridMoverComponent>(state, req.EntityId, out battle, out entity);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			if (!entity.GetComponent<GridMoverComponent>().CanStand(req.Pos))
			{
				return ErrCode.GAME_POS_CANNOT_STAND;
			}
			state.Connection.Push(MsgType.GAME_ROUND, battle.Round(() =>
			{
				var action = battle.Create(DEBUG_MOVE_ACTION_ID);
				action.GetComponent<ActionComponent>().ApplyId = entity.Id;
				action.GetComponent<ActionGridMoveComponent>().Path = new List<Pos2d>() { entity.GridTransform.Pos, req.Pos };
				battle.AddEntity(action);
				battle.Wait(Const.GameMoveTime);
				battle.RemoveEntity(action.Id);
			}));
			return ErrCode.EC_Success;
		}

		// the grid move action's config (EC/22003.json)
		const int DEBUG_MOVE_ACTION_ID = 22003;

		/// <summary>
		/// The entity casts its skill of that index (PLAYER_SKILL_NOT_EXIST without one) on the
		/// living character of another side that stands on the target cell (GAME_ENTITY_NOT_EXIST
		/// when none does), as a battle's turn casts it (GameBattle.Cast), its cooldown aside.
		/// </summary>
		int DebugApplySkill(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerDebugApplySkillRequest)request;
			GameBattle battle;
			EcEntity entity;
			int ec = FindDebugEntity<SkillAgentComponent>(state, req.EntityId, out battle, out entity);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			if (req.SkillIndex < 0 || req.SkillIndex >= entity.GetComponent<SkillAgentComponent>().SkillDatas.Count)
			{
				return ErrCode.PLAYER_SKILL_NOT_EXIST;
			}
			EcEntity target = null;
			var faction = entity.GetComponent<BattleComponent>().Faction;
			foreach (var battleComp in battle.Root.GetComponent<GameComponent>().BattleList)
			{
				if (battleComp.Faction != faction && battleComp.Hp > 0 && battleComp.GridTransform.Pos == req.TargetPos)
				{
					target = battleComp.Entity;
				}
			}
			if (target == null)
			{
				return ErrCode.GAME_ENTITY_NOT_EXIST;
			}
			state.Connection.Push(MsgType.GAME_ROUND, battle.Round(() => battle.Cast(entity, req.SkillIndex, target)));
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The entity wears the equipment of equip.csv (PLAYER_ITEM_ID_WRONG for another id) at
		/// those levels: DebugChangeEquipModifaction.
		/// </summary>
		int DebugChangeEquip(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerDebugChangeEquipRequest)request;
			GameBattle battle;
			EcEntity entity;
			int ec = FindDebugEntity<EquipAgentComponent>(state, req.EntityId, out battle, out entity);
			if (ec != ErrCode.EC_Success)
			{
				return ec;
			}
			if (ConfigManager.Instance.GetParser<EquipInfoParser>().Get(req.EquipId) == null)
			{
				return ErrCode.PLAYER_ITEM_ID_WRONG;
			}
			state.Connection.Push(MsgType.GAME_ROUND, battle.Round(() => battle.Modify(new DebugChangeEquipModifaction()
			{
				EntityId = entity.Id,
				EquipId = req.EquipId,
				Level = req.Level,
				UpgradeLevel = req.UpgradeLevel,
				RefineLevels = req.RefineLevels ?? new List<int>(),
			})));
			return ErrCode.EC_Success;
		}
	}
}
