// Stand-in for the game server (not in this code): the bag's requests, item merge (item_merge.csv)
// and item split (item_split.csv). What a request gives reaches the client as PlayerAwardMsg with
// the request's source (GiveAward), as MergePanelDetailPanel and EquipSplitPanelDetailPanel wait for it.
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// Amount times the product of item_merge.csv, once the function limit of the product
		/// (function_limit.csv) is passed, for Amount times its materials; the reply names the
		/// materials taken, the product comes as the award.
		/// </summary>
		int ItemMerge(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerItemMergeRequest)request;
			var player = state.Player;
			var materials = ConfigManager.Instance.GetParser<ItemMergeInfoParser>().GetMaterials(req.ItemId, req.Amount);
			if (materials == null || req.Amount <= 0)
			{
				return ErrCode.PLAYER_ITEM_MERGE_FORMULA_NOT_EXIST;
			}
			if (ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().IsLimit(player, FunctionType.ItemMerge, req.ItemId, 0))
			{
				return ErrCode.PLAYER_FUNCTION_LIMITED;
			}
			if (!player.HasItems(materials))
			{
				return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
			}
			reply = RemoveItems(player, materials, SourceOperate.ItemMerge);
			GiveAward(state, new Dictionary<int, int>() { { req.ItemId, req.Amount } }, SourceOperate.ItemMerge);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The chosen items of the bag (item index: count), none of them worn, each one that
		/// item_split.csv lists, are taken (the client takes the same) for what ItemSplitInfoParser
		/// gives back for them, as the award.
		/// </summary>
		int ItemSplit(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var indexDict = ((PlayerItemSplitRequest)request).ItemIndexDict;
			if (indexDict == null || indexDict.Count == 0)
			{
				return ErrCode.PLAYER_ITEM_NOT_EXIST;
			}
			var parser = ConfigManager.Instance.GetParser<ItemSplitInfoParser>();
			var gains = new Dictionary<int, int>();
			foreach (var p in indexDict)
			{
				var item = player.GetItem(p.Key);
				if (item == null || p.Value <= 0 || item.Count < p.Value)
				{
					return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
				}
				var materials = parser.SplitItem(item);
				if (materials == null || player.Equips.ContainsValue(p.Key))
				{
					return ErrCode.PLAYER_ITEM_ID_WRONG;
				}
				foreach (var m in materials)
				{
					gains.TryGetValue(m.Key, out int count);
					gains[m.Key] = count + m.Value * p.Value;
				}
			}
			player.RemoveItemByIndex(indexDict, new AwardSourceData() { SourceOperate = SourceOperate.ItemSplit });
			GiveAward(state, gains, SourceOperate.ItemSplit);
			return ErrCode.EC_Success;
		}
	}
}
