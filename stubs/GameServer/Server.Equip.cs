// Stand-in for the game server (not in this code): the equipment requests (level up, refine,
// upgrade), by the rules that the client's EquipPanel sub-panels check and the equip_* tables hold.
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		private System.Random myRandom = new System.Random();

		/// <summary>
		/// The equipment item at an index of the player's items, null when there is none.
		/// </summary>
		static ItemData GetEquip(Player player, int index)
		{
			var item = player.GetItem(index);
			return item != null && item.Count > 0 && item.ExistParam(typeof(ItemParamEquip)) ? item : null;
		}

		/// <summary>
		/// The level materials (item index: count, equip_level_up_material.csv) add their exp, and
		/// the level rises by one (ItemParamEquip.CalcNextLevelAndExp, level_exp.csv), up to the
		/// limit of the upgrade level (equip_upgrade.csv); materials that raise no level are refused.
		/// </summary>
		int EquipLevelUp(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerEquipLevelUpRequest)request;
			var player = state.Player;
			var item = GetEquip(player, req.EquipIndex);
			if (item == null)
			{
				return ErrCode.PLAYER_ITEM_NOT_EXIST;
			}
			var param = item.GetParam<ItemParamEquip>();
			if (param.Level >= ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>().Get(param.UpgradeLevel).LevelLimit)
			{
				return ErrCode.PLAYER_EQUIP_LEVEL_OVER_UPPER_LIMIT;
			}
			var matParser = ConfigManager.Instance.GetParser<EquipLevelMatInfoParser>();
			if (req.Materials == null || !player.HasItemsByIndex(req.Materials))
			{
				return ErrCode.PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH;
			}
			foreach (var index in req.Materials.Keys)
			{
				if (matParser.Get(player.GetItem(index).Id) == null)
				{
					return ErrCode.PLAYER_ITEM_ID_WRONG;
				}
			}
			var next = param.CalcNextLevelAndExp(matParser.CalcLevelMatAddExp(player, req.Materials));
			if (next.Item1 == param.Level)
			{
				return ErrCode.PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH;
			}
			var removed = new PlayerRemoveItemsResponse()
			{
				Items = req.Materials,
				SourceData = new AwardSourceData() { SourceOperate = SourceOperate.EquipLevelUp },
			};
			player.RemoveItemByIndex(removed.Items, removed.SourceData);
			param.Level = next.Item1;
			param.Exp = next.Item2;
			reply = new PlayerEquipLevelUpResponse() { RemoveItems = removed, Level = param.Level, Exp = param.Exp };
			TaskProgress(state, "EquipLevelUp");
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// Other copies of the same equipment are eaten, each raising one random refine prop
		/// (equip.csv RefinePropTypes) by a level, up to Formula.GetPlayerEquipMaxRefineTimes of the
		/// rank; the money of the next refine (equip_refine.csv) is taken once.
		/// </summary>
		int EquipRefine(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerEquipRefineRequest)request;
			var player = state.Player;
			var item = GetEquip(player, req.EquipIndex);
			if (item == null)
			{
				return ErrCode.PLAYER_ITEM_NOT_EXIST;
			}
			if (!ConfigManager.Instance.GetParser<EquipInfoParser>().Get(item.Id).CanRefine)
			{
				return ErrCode.PLAYER_EQUIP_CAN_NOT_REFINE;
			}
			if (req.MaterialsIndex == null || req.MaterialsIndex.Count == 0)
			{
				return ErrCode.PLAYER_EQUIP_REFINE_MATERIAL_NOT_ENOUGH;
			}
			var materials = new Dictionary<int, int>();
			foreach (var index in req.MaterialsIndex)
			{
				var material = player.GetItem(index);
				if (index == req.EquipIndex || material == null || material.Id != item.Id || materials.ContainsKey(index))
				{
					return ErrCode.PLAYER_EQUIP_REFINE_MATERIAL_ERROR;
				}
				materials[index] = 1;
			}
			if (!player.HasItemsByIndex(materials))
			{
				return ErrCode.PLAYER_EQUIP_REFINE_MATERIAL_NOT_ENOUGH;
			}
			var param = item.GetParam<ItemParamEquip>();
			if (param.GetRefineTimes() + materials.Count > Formula.GetPlayerEquipMaxRefineTimes(item.Info.Rank))
			{
				return ErrCode.PLAYER_EQUIP_REFINE_OVER_UPPER_LIMIT;
			}
			int money = ConfigManager.Instance.GetParser<EquipRefineInfoParser>().Get(param.GetRefineTimes() + 1).Money;
			var moneyIndex = player.FindItemsById((int)ItemType.Money);
			if (player.GetItemAmount((int)ItemType.Money) < money)
			{
				return ErrCode.PLAYER_MONEY_NOT_ENOUGH;
			}
			if (money > 0)
			{
				materials[moneyIndex[0]] = money;
			}
			var removed = new PlayerRemoveItemsResponse()
			{
				Items = materials,
				SourceData = new AwardSourceData() { SourceOperate = SourceOperate.EquipRefine },
			};
			player.RemoveItemByIndex(removed.Items, removed.SourceData);
			var propIndex = new List<int>();
			foreach (var index in req.MaterialsIndex)
			{
				int prop = myRandom.Next(param.RefineLevel.Count);
				param.RefineLevel[prop]++;
				propIndex.Add(prop);
			}
			reply = new PlayerEquipRefineResponse() { RemoveItems = removed, PropIndex = propIndex };
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// At the level limit of its upgrade level, the equipment takes the next upgrade level for
		/// the items of equip_upgrade_material.csv, as far as the player's realm (Jingjie) reaches,
		/// as EquipPanelUpgradePanel checks.
		/// </summary>
		int EquipUpgrade(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var item = GetEquip(player, ((IntData)request).Val);
			if (item == null)
			{
				return ErrCode.PLAYER_ITEM_NOT_EXIST;
			}
			var param = item.GetParam<ItemParamEquip>();
			var upgradeParser = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>();
			var materials = ConfigManager.Instance.GetParser<EquipUpgradeMatInfoParser>().Get(item.Id, param.UpgradeLevel + 1);
			if (upgradeParser.Get(param.UpgradeLevel + 1) == null || materials == null)
			{
				return ErrCode.PLAYER_EQUIP_RANK_OVER_UPPER_LIMIT;
			}
			if (param.Level < upgradeParser.Get(param.UpgradeLevel).LevelLimit)
			{
				return ErrCode.PLAYER_EQUIP_LEVEL_NOT_ENOUGH;
			}
			if (param.UpgradeLevel + 1 > (int)player.Jingjie)
			{
				return ErrCode.PLAYER_JINGJIE_NOT_ENOUGH;
			}
			if (!player.HasItems(materials.Items))
			{
				return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
			}
			reply = RemoveItems(player, materials.Items, SourceOperate.EquipUpgrade);
			param.UpgradeLevel++;
			return ErrCode.EC_Success;
		}
	}
}
