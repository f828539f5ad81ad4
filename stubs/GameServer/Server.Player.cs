// Stand-in for the game server (not in this code): the player requests (ReqType 2001-2912), sent
// with the handle that PlayerConnectMsg gave. Each request type has one handler method, which
// applies the request to the linked player; a request without a handler answers an error code.
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// A player request's handler: the error code and the reply.
		/// </summary>
		delegate int PlayerHandler(PlayerState state, object request, out GSerializable reply);

		private Dictionary<int, PlayerHandler> myPlayerHandlers = new Dictionary<int, PlayerHandler>();

		void RegisterPlayerHandlers()
		{
			myPlayerHandlers[ReqType.PLAYER_CHANGE_NAME] = ChangeName;
			myPlayerHandlers[ReqType.PLAYER_CHANGE_ICON] = ChangeIcon;
			myPlayerHandlers[ReqType.PLAYER_UPGRADE] = Upgrade;
			myPlayerHandlers[ReqType.PLAYER_WEAR_EQUIP] = WearEquip;
			myPlayerHandlers[ReqType.PLAYER_TAKE_OFF_EQUIP] = TakeOffEquip;
			myPlayerHandlers[ReqType.PLAYER_EQUIP_SKILL] = EquipSkill;
			myPlayerHandlers[ReqType.PLAYER_TAKE_OFF_SKILL] = TakeOffSkill;
			RegisterDebugHandlers();
			myPlayerHandlers[ReqType.PLAYER_ITEM_MERGE] = ItemMerge;
			myPlayerHandlers[ReqType.PLAYER_ITEM_SPLIT] = ItemSplit;
			myPlayerHandlers[ReqType.PLAYER_EQUIP_LEVEL_UP] = EquipLevelUp;
			myPlayerHandlers[ReqType.PLAYER_EQUIP_REFINE] = EquipRefine;
			myPlayerHandlers[ReqType.PLAYER_EQUIP_UPGRADE] = EquipUpgrade;
			myPlayerHandlers[ReqType.PLAYER_SKILL_LEVEL_UP] = SkillLevelUp;
			myPlayerHandlers[ReqType.PLAYER_SKILL_RANK_UP] = SkillRankUp;
			myPlayerHandlers[ReqType.PLAYER_SKILL_MERGE] = SkillMerge;
			myPlayerHandlers[ReqType.PLAYER_OPEN_CHEST] = OpenChest;
			myPlayerHandlers[ReqType.PLAYER_GET_ACHIEVEMENT_REWARD] = GetAchievementReward;
			myPlayerHandlers[ReqType.PLAYER_START_TRAVEL] = StartTravel;
			myPlayerHandlers[ReqType.PLAYER_END_TRAVEL] = EndTravel;
			myPlayerHandlers[ReqType.PLAYER_GET_HANG_UP_REWARD] = GetHangUpReward;
			myPlayerHandlers[ReqType.PLAYER_FAST_HANG_UP] = FastHangUp;
			RegisterMapHandlers();
			myPlayerHandlers[ReqType.PLAYER_START_STAGE] = StartStage;
			myPlayerHandlers[ReqType.PLAYER_GAME_START] = GameStart;
			myPlayerHandlers[ReqType.PLAYER_LEAVE_GAME] = LeaveGame;
			myPlayerHandlers[ReqType.PLAYER_STAGE_BATTLE] = StageBattle;
			myPlayerHandlers[ReqType.PLAYER_STAGE_STAGE] = StageStage;
			myPlayerHandlers[ReqType.PLAYER_STAGE_TOUCH] = StageTouch;
			myPlayerHandlers[ReqType.PLAYER_MOP_UP_STAGE] = MopUpStage;
			myPlayerHandlers[ReqType.PLAYER_REPAIR_FURNITURE] = RepairFurniture;
			myPlayerHandlers[ReqType.PLAYER_FURNITURE_LEVEL_UP] = FurnitureLevelUp;
			myPlayerHandlers[ReqType.PLAYER_GET_FRUIT_TREE_REWARD] = GetFruitTreeReward;
			myPlayerHandlers[ReqType.PLAYER_GET_FIXED_REWARD] = GetFixedReward;
			myPlayerHandlers[ReqType.PLAYER_GET_HOME_RANDOM_REWARD] = GetHomeRandomReward;
		}

		static bool IsPlayerRequest(int reqType)
		{
			return reqType >= ReqType.PLAYER_START_STAGE && reqType <= ReqType.PLAYER_DEBUG_SET_SKILL_RANK;
		}

		int OnPlayerRequest(Connection connection, int handle, int reqType, object request, out GSerializable reply)
		{
			reply = null;
			var state = connection.Player;
			if (state == null || state.Handle != handle)
			{
				return ErrCode.PLAYER_CONNECTION_ERROR;
			}
			if (IsDebugRequest(reqType) && !state.Player.Gm)
			{
				return ErrCode.PLAYER_NOT_GM;
			}
			PlayerHandler handler;
			if (!myPlayerHandlers.TryGetValue(reqType, out handler))
			{
				return ErrCode.REQUEST_ERROR;
			}
			// a level reached by any request counts for the tasks of the level
			int level = state.Player.Level;
			int errCode = handler(state, request, out reply);
			if (state.Player.Level != level)
			{
				TaskProgress(state, "PlayerLevel", state.Player.Level, null, true);
			}
			return errCode;
		}
	
		/// <summary>
		/// The name rule that the client checks before sending (Formula.CheckNameLegal).
		/// </summary>
		int ChangeName(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var name = ((StringData)request).Val;
			int errCode = Formula.CheckNameLegal(name);
			if (errCode == ErrCode.EC_Success)
			{
				state.Player.Name = name;
			}
			return errCode;
		}

		int ChangeIcon(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			state.Player.Icon = ((StringData)request).Val;
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The next realm (player_jingjie.csv) once the level has reached the current realm's
		/// limit, for the next realm's items, as CharacterUpgradePanel checks.
		/// </summary>
		int Upgrade(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var parser = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>();
			var next = parser.Get(player.Jingjie + 1);
			if (next == null)
			{
				return ErrCode.REQUEST_ERROR;
			}
			if (player.Level < parser.Get(player.Jingjie).LevelLimit)
			{
				return ErrCode.PLAYER_LEVEL_NOT_ENOUGH;
			}
			if (!player.HasItems(next.Items))
			{
				return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
			}
			reply = RemoveItems(player, next.Items, SourceOperate.PlayerUpgrade);
			player.Jingjie++;
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// An equipment item of the bag on the position that its type (equip_type.csv) names, if
		/// the player's profession may wear it.
		/// </summary>
		int WearEquip(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerWearEquipRequest)request;
			var item = state.Player.GetItem(req.Index);
			if (item == null)
			{
				return ErrCode.PLAYER_ITEM_NOT_EXIST;
			}
			var typeInfo = ConfigManager.Instance.GetParser<EquipTypeInfoParser>().Get(item.Info.ItemType);
			if (typeInfo == null || typeInfo.EquipPos != req.EquipPos)
			{
				return ErrCode.PLAYER_EQUIPT_TYPE_POS_ERROR;
			}
			if (!typeInfo.Professions.Contains(state.Player.Profession))
			{
				return ErrCode.PLAYER_EQUIP_TYPE_PROFESSION_ERROR;
			}
			state.Player.WearEquip(req.EquipPos, req.Index);
			return ErrCode.EC_Success;
		}

		int TakeOffEquip(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			if (!state.Player.TakeoffEquip(((PlayerTakeOffEquipRequest)request).EquipPos))
			{
				return ErrCode.PLAYER_ITEM_NOT_EXIST;
			}
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// A skill item of the bag of the slot's kind, in one of the kind's slots
		/// (Formula.CalcPlayerSkillSlotsCount, counted from 0).
		/// </summary>
		int EquipSkill(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerEquipSkillRequest)request;
			var item = state.Player.GetItem(req.Index);
			if (item == null)
			{
				return ErrCode.PLAYER_SKILL_NOT_EXIST;
			}
			if (item.Info.ItemType != req.SkillKind)
			{
				return ErrCode.PLAYER_ITEM_ID_WRONG;
			}
			if (req.Slot < 0 || req.Slot >= Formula.CalcPlayerSkillSlotsCount(req.SkillKind))
			{
				return ErrCode.PLAYER_SKILL_SKILL_SLOT_NOT_EXIST;
			}
			state.Player.EquipSkill(req.SkillKind, req.Slot, req.Index);
			return ErrCode.EC_Success;
		}

		int TakeOffSkill(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerTakeOffSkillRequest)request;
			if (!state.Player.TakeOffSkill(req.SkillKind, req.Slot))
			{
				return ErrCode.PLAYER_SKILL_SKILL_SLOT_NOT_EXIST;
			}
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// Takes the counts (item id: count) from the player's stacks of each id, first stack first,
		/// and names what went (item index: count) for the client to remove the same.
		/// </summary>
		static PlayerRemoveItemsResponse RemoveItems(Player player, Dictionary<int, int> items, SourceOperate source)
		{
			var removed = new Dictionary<int, int>();
			foreach (var p in items)
			{
				int left = p.Value;
				foreach (var index in player.FindItemsById(p.Key))
				{
					int count = System.Math.Min(left, player.GetItem(index).Count);
					if (count > 0)
					{
						removed[index] = count;
						left -= count;
					}
				}
			}
			var rep = new PlayerRemoveItemsResponse()
			{
				Items = removed,
				SourceData = new AwardSourceData() { SourceOperate = source },
			};
			player.RemoveItemByIndex(removed, rep.SourceData);
			return rep;
		}

		/// <summary>
		/// Gives the items (item id: count): an item that overlaps joins its stack, or a new one;
		/// an item that can't overlap is one entry a piece, with the params its part info generates
		/// and a self-growing item its growth. Returns the award for the client (PlayerAwardMsg, as
		/// MsgPlayerAward and the award replies apply it).
		/// </summary>
		public static PlayerAwardMsg GiveItems(Player player, Dictionary<int, int> items, SourceOperate source)
		{
			var itemParser = ConfigManager.Instance.GetParser<ItemInfoParser>();
			var awards = new List<AwardData>();
			foreach (var p in items)
			{
				var info = itemParser.Get(p.Key);
				var stack = player.FindItemsById(p.Key);
				if (info.CanOverlap && stack != null)
				{
					awards.Add(new AwardData() { Index = stack[0], Id = p.Key, Amount = p.Value });
					continue;
				}
				// a new stack of an item that overlaps gets its params too (a self-growing one its growth)
				for (int i = 0; i < (info.CanOverlap ? 1 : p.Value); i++)
				{
					var item = new ItemData() { Id = p.Key };
					if (info.PartInfo != null)
					{
						info.PartInfo.GenerateItemParams(item);
					}
					if (info.AutoIncrease)
					{
						item.AddParam(new ItemParamAutoIncrease() { LastUpdateTime = GameData.Now(), IncreaseSpeed = info.AutoIncreaseSpd });
					}
					awards.Add(new AwardData() { Index = player.NewItemIndex(), Id = p.Key, Amount = info.CanOverlap ? p.Value : 1, ParamDict = item.ParamDict });
				}
			}
			var msg = new PlayerAwardMsg() { DataList = awards, SourceData = new AwardSourceData() { SourceOperate = source } };
			player.Award(awards, msg.SourceData);
			return msg;
		}
	}
}
