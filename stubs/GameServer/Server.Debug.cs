// Stand-in for the game server (not in this code): the GM requests (PLAYER_DEBUG_*), served only
// for the players of the GM accounts (Accounts.GmAccounts, the `--gm` setting). The client ignores
// their replies: what they change reaches it as the pushes that it reads (the award, the removed
// items, or the player itself as PlayerConnectMsg gives it).
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		void RegisterDebugHandlers()
		{
			myPlayerHandlers[ReqType.PLAYER_DEBUG_GIVE_ITEM] = DebugGiveItem;
			myPlayerHandlers[ReqType.PLAYER_DEBUG_SET_LEVEL] = DebugSetLevel;
			myPlayerHandlers[ReqType.PLAYER_DEBUG_SET_EQUIP_LEVEL] = DebugSetEquipLevel;
			myPlayerHandlers[ReqType.PLAYER_DEBUG_SET_SKILL_LEVEL] = DebugSetSkill(false);
			myPlayerHandlers[ReqType.PLAYER_DEBUG_SET_SKILL_RANK] = DebugSetSkill(true);
			myPlayerHandlers[ReqType.PLAYER_DEBUG_START_STAGE] = DebugStartStage;
			myPlayerHandlers[ReqType.PLAYER_DEBUG_STAGE_MOPUP] = DebugStageMopup;
			myPlayerHandlers[ReqType.PLAYER_START_DEBUG_GAME] = StartDebugGame;
			myPlayerHandlers[ReqType.PLAYER_DEBUG_MOVE] = DebugMove;
			myPlayerHandlers[ReqType.PLAYER_DEBUG_APPLY_SKILL] = DebugApplySkill;
			myPlayerHandlers[ReqType.PLAYER_DEBUG_CHANGE_EQUIP] = DebugChangeEquip;
		}

		static bool IsDebugRequest(int reqType)
		{
			return reqType >= ReqType.PLAYER_START_DEBUG_GAME && reqType <= ReqType.PLAYER_DEBUG_SET_SKILL_RANK;
		}

		/// <summary>
		/// [playerId, itemId, count]: the items given to that player, pushed to it if it is online.
		/// </summary>
		int DebugGiveItem(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var val = ((IntList)request).Val;
			var target = Accounts.Get(val[0]);
			if (target == null)
			{
				return ErrCode.PLAYER_NOT_EXIST;
			}
			if (ConfigManager.Instance.GetParser<ItemInfoParser>().Get(val[1]) == null)
			{
				return ErrCode.PLAYER_ITEM_ID_WRONG;
			}
			GiveAward(target, new Dictionary<int, int>() { { val[1], val[2] } }, SourceOperate.GmGive);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The exp item (id 50, which the level follows) set to the exp of the level in
		/// level_exp.csv: the difference given or taken. The realm's limit still caps the level.
		/// </summary>
		int DebugSetLevel(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var exp = ConfigManager.Instance.GetParser<LevelExpParser>().GetExp(LevelExpParser.PLAYER_LEVEL_UP_ID, ((IntData)request).Val);
			if (exp == int.MaxValue)
			{
				return ErrCode.REQUEST_ERROR;
			}
			var diff = exp - player.GetItemAmount(EXP_ITEM_ID);
			if (diff > 0)
			{
				GiveAward(state, new Dictionary<int, int>() { { EXP_ITEM_ID, diff } }, SourceOperate.GmGive);
			}
			else if (diff < 0)
			{
				var removed = RemoveItems(player, new Dictionary<int, int>() { { EXP_ITEM_ID, -diff } }, SourceOperate.GmGive);
				state.Connection.Push(MsgType.PLAYER_REMOVE_ITEM, new PlayerRemoveItemsMsg() { Items = removed.Items, SourceData = removed.SourceData });
			}
			return ErrCode.EC_Success;
		}

		// the item whose amount is the player's exp (Player.RefreshLevel)
		const int EXP_ITEM_ID = 50;

		/// <summary>
		/// The level of every piece of equipment that the player wears.
		/// </summary>
		int DebugSetEquipLevel(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			foreach (var item in state.Player.GetEquipItems())
			{
				var param = item.GetParam<ItemParamEquip>();
				param.Level = ((IntData)request).Val;
				param.Exp = 0;
			}
			PushPlayer(state);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The level, or the rank, of every skill that the player has equipped.
		/// </summary>
		static PlayerHandler DebugSetSkill(bool rank)
		{
			return (PlayerState state, object request, out GSerializable reply) =>
			{
				reply = null;
				foreach (var item in state.Player.GetSkillItems())
				{
					var param = item.GetParam<ItemParamSkill>();
					if (rank)
					{
						param.Rank = ((IntData)request).Val;
					}
					else
					{
						param.Level = ((IntData)request).Val;
					}
				}
				PushPlayer(state);
				return ErrCode.EC_Success;
			};
		}

		/// <summary>
		/// Any stage of stage.csv becomes the player's game (pushed as GameStartMsg), with none of
		/// the checks or the cost of PLAYER_START_STAGE.
		/// </summary>
		int DebugStartStage(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var stage = ConfigManager.Instance.GetParser<StageInfoParser>().Get(((PlayerStartStageRequest)request).StageId);
			if (stage == null)
			{
				return ErrCode.PLAYER_STAGE_NOT_EXIST;
			}
			myGames[state.Player.Id] = GameBattle.Create(state.Player, stage, ++myLastGameId);
			PushGame(state);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// Count runs of every stage that the player has cleared and that allows mop-up, free of
		/// its cost (the reply of PLAYER_MOP_UP_STAGE, with the runs of each stage).
		/// </summary>
		int DebugStageMopup(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var count = ((PlayerDebugStageMopupRequest)request).Count;
			if (count < 1)
			{
				return ErrCode.REQUEST_ERROR;
			}
			var nothing = new PlayerRemoveItemsResponse() { Items = new Dictionary<int, int>(), SourceData = new AwardSourceData() { SourceOperate = SourceOperate.StageMopUp } };
			var rep = new PlayerMopUpStageResponse() { RemoveItemRep = nothing, AwardList = new List<PlayerAwardMsg>(), StageCountDict = new Dictionary<int, int>() };
			foreach (var stage in ConfigManager.Instance.GetParser<StageInfoParser>().GetAll())
			{
				if (stage.RepeatMopUp && state.Player.GetStageCount(stage.Id) > 0)
				{
					var one = MopUp(state.Player, stage, count, nothing);
					rep.AwardList.AddRange(one.AwardList);
					rep.StageCountDict[stage.Id] = count;
				}
			}
			if (rep.StageCountDict.Count == 0)
			{
				return ErrCode.PLAYER_STAGE_FIRST_NOT_SUPPORT_MOP_UP;
			}
			reply = rep;
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The player as the server keeps it, to the client (PlayerConnectMsg, as after a login).
		/// </summary>
		static void PushPlayer(PlayerState state)
		{
			state.Connection.Push(MsgType.PLAYER_CONNECT, new PlayerConnectMsg()
			{
				Time = GameData.Now(),
				Handle = state.Handle,
				Player = state.Player,
			});
		}
	}
}
