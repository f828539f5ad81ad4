// Stand-in for the game server (not in this code): the mop-up of a stage (the picture codex's
// PictureInfoPanel): a cleared stage's repeat awards given the number of times asked, for its
// repeat cost, without a battle.
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// A stage that allows mop-up (RepeatMopUp), cleared before (its count above 0), with
		/// Count runs left (at most Repeat more after the first, unless Repeat is -1) and the
		/// player holding Count times its RepeatCost: the cost goes, each run rolls RepeatAwards
		/// at the stage's level and the stage's count rises by Count (PlayerMopUpStageResponse).
		/// </summary>
		int MopUpStage(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var req = (PlayerMopUpStageRequest)request;
			var player = state.Player;
			var stage = ConfigManager.Instance.GetParser<StageInfoParser>().Get(req.StageId);
			if (stage == null)
			{
				return ErrCode.PLAYER_STAGE_NOT_EXIST;
			}
			if (req.Count < 1)
			{
				return ErrCode.REQUEST_ERROR;
			}
			if (!stage.RepeatMopUp)
			{
				return ErrCode.PLAYER_STAGE_NOT_SUPPORT_MOP_UP;
			}
			int count = player.GetStageCount(stage.Id);
			if (count == 0)
			{
				return ErrCode.PLAYER_STAGE_FIRST_NOT_SUPPORT_MOP_UP;
			}
			if (stage.Repeat >= 0 && count + req.Count > stage.Repeat + 1)
			{
				return ErrCode.PLAYER_STAGE_REPEAT_COUNT_FULL;
			}
			var cost = new Dictionary<int, int>();
			foreach (var p in stage.RepeatCost ?? cost)
			{
				cost[p.Key] = p.Value * req.Count;
			}
			if (!player.HasItems(cost))
			{
				return ErrCode.PLAYER_STAGE_COST_NOT_ENOUGH;
			}
			reply = MopUp(player, stage, req.Count, RemoveItems(player, cost, SourceOperate.StageMopUp));
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The mop-up reply (which the debug mop-up's request reads too): what went, the repeat
		/// awards of each run (one award a run) and the runs of the stage, its count raised.
		/// </summary>
		PlayerMopUpStageResponse MopUp(Player player, StageInfo stage, int runs, PlayerRemoveItemsResponse removed)
		{
			var rep = new PlayerMopUpStageResponse()
			{
				RemoveItemRep = removed,
				AwardList = new List<PlayerAwardMsg>(),
				StageCountDict = new Dictionary<int, int>() { { stage.Id, runs } },
			};
			for (int i = 0; i < runs; i++)
			{
				rep.AwardList.Add(GiveItems(player, RollRewardRules(stage.RepeatAwards, (int)stage.Level), SourceOperate.StageMopUp));
			}
			player.SetStageCount(stage.Id, player.GetStageCount(stage.Id) + runs);
			return rep;
		}
	}
}
