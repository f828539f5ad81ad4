// Stand-in for the game server (not in this code): the skill requests (level up, rank up, merge of
// the pages), by the rules that SkillPanelLevelUpPanel, SkillPanelRankUpPanel and
// SkillMergeConfirmDialog check and the tables hold (level_exp.csv, player_jingjie.csv,
// skill_rank.csv, item.csv).
using System.Collections.Generic;
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// One level more for the insight (Const.GanwuId) that level_exp.csv's skill curve asks
		/// from the current level, while the level is under the realm's SkillLevelLimit.
		/// </summary>
		int SkillLevelUp(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var item = player.GetItemById(((PlayerSkillLevelUpRequest)request).SkillId);
			if (item == null || item.GetParam<ItemParamSkill>() == null)
			{
				return ErrCode.PLAYER_SKILL_NOT_EXIST;
			}
			var param = item.GetParam<ItemParamSkill>();
			var limit = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(player.Jingjie).SkillLevelLimit;
			var needExp = ConfigManager.Instance.GetParser<LevelExpParser>().GetLevelUpExp(LevelExpParser.PLAYER_SKILL_LEVEL_UP_ID, param.Level);
			if (param.Level >= limit)
			{
				return ErrCode.PLAYER_SKILL_LEVEL_OVER_UPPER_LIMIT;
			}
			if (player.GetItemAmount(Const.GanwuId) < needExp)
			{
				return ErrCode.PLAYER_SKILL_LEVEL_UP_EXP_NOT_ENOUGH;
			}
			var removed = RemoveItems(player, new Dictionary<int, int>() { { Const.GanwuId, needExp } }, SourceOperate.SkillLevelUp);
			param.Level++;
			reply = new PlayerSkillLevelUpResponse() { RemoveItems = removed, Level = param.Level };
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// The next rank (Formula.CalcPlayerSkillNextRank) for the skill's pages (skill id + 2000)
		/// that skill_rank.csv asks between the two ranks.
		/// </summary>
		int SkillRankUp(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var skillId = ((IntData)request).Val;
			var item = player.GetItemById(skillId);
			if (item == null || item.GetParam<ItemParamSkill>() == null)
			{
				return ErrCode.PLAYER_SKILL_NOT_EXIST;
			}
			var param = item.GetParam<ItemParamSkill>();
			var needPiece = ConfigManager.Instance.GetParser<SkillRankInfoParser>().GetRankUpPiece(param.Rank);
			if (param.Rank >= Formula.MaxRank || needPiece == int.MaxValue)
			{
				return ErrCode.PLAYER_SKILL_RANK_OVER_UPPER_LIMIT;
			}
			var pieceId = skillId + SkillInfoParser.SKILL_PIECE_OFFSET;
			if (player.GetItemAmount(pieceId) < needPiece)
			{
				return ErrCode.PLAYER_SKILL_RANK_UP_PIECE_NOT_ENOUGH;
			}
			reply = RemoveItems(player, new Dictionary<int, int>() { { pieceId, needPiece } }, SourceOperate.SkillRankUp);
			param.Rank = Formula.CalcPlayerSkillNextRank(param.Rank);
			return ErrCode.EC_Success;
		}

		/// <summary>
		/// A skill that the player does not have yet, for the pages (skill id + 2000) that
		/// skill_rank.csv asks at the skill's rank of item.csv. The skill comes as an award
		/// (PlayerAwardMsg, pushed before the reply, as SkillMergeConfirmDialog waits for it).
		/// </summary>
		int SkillMerge(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var player = state.Player;
			var skillId = ((IntData)request).Val;
			var info = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(skillId);
			if (info == null || !(info.PartInfo is SkillInfo))
			{
				return ErrCode.PLAYER_SKILL_NOT_EXIST;
			}
			if (player.HasItem(skillId))
			{
				return ErrCode.PLAYER_SKILL_ALREADY_HAVE;
			}
			var rankInfo = ConfigManager.Instance.GetParser<SkillRankInfoParser>().Get(info.Rank);
			var pieceId = skillId + SkillInfoParser.SKILL_PIECE_OFFSET;
			if (rankInfo == null || player.GetItemAmount(pieceId) < rankInfo.Piece)
			{
				return ErrCode.PLAYER_SKILL_RANK_UP_PIECE_NOT_ENOUGH;
			}
			reply = RemoveItems(player, new Dictionary<int, int>() { { pieceId, rankInfo.Piece } }, SourceOperate.SkillMerge);
			GiveAward(state, new Dictionary<int, int>() { { skillId, 1 } }, SourceOperate.SkillMerge);
			return ErrCode.EC_Success;
		}
	}
}
