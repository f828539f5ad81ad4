/*
 * Marks when a skill can be merged from pieces. The dot shows if, for a tracked piece, the player
 * lacks the skill and holds at least the piece count set for that skill's rank. Init tracks one
 * piece id; with no id set, every skill piece the player owns is checked. Any count change of a
 * skill or skill piece refreshes the dot.
 */
using Common;
using System;
using System.Collections.Generic;

/// <summary>
/// 技能是否可以融合
/// </summary>
public class SkillCanMergeRedDotItem : RedDotItemBase
{
    private Dictionary<int, List<int>> myItems = new Dictionary<int, List<int>>();
    private int myItemId;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    public void Init(int itemId)
    {
        myItemId = itemId;
        myItems.Clear();
        // Only the keys are read, so the value is left null.
        myItems.Add(itemId, null);
        Refresh();
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        var itemData = MeManager.MainPlayer.GetItem(index);
        //技能数量变化时检查
        if (Const.SkillTypes.Contains(itemData.Info.ItemType))
        {
            Refresh();
        }
        //技能碎片数量变化，根据Id-2000对应到技能Id
        else if (Const.SkillPieceTypes.Contains(itemData.Info.ItemType))
        {
            Refresh();
        }
    }

    public override bool ShowRedDot()
    {
        //父红点没有赋值，则查找所有碎片
        if (myItemId == 0)
        {
            myItems = MeManager.MainPlayer.FindItemsByType(Const.SkillPieceTypes);
        }
        foreach (var kv in myItems)
        {
            // The keys are piece ids; subtracting the offset gives the skill id, and that skill's
            // rank sets the piece requirement.
            var skillId = kv.Key - SkillInfoParser.SKILL_PIECE_OFFSET;
            //无技能则检查碎片数量是否足够
            if (!MeManager.MainPlayer.HasItem(skillId, 1))
            {
                var skillInfo = Config.ConfigManager.Instance.GetParser<ItemInfoParser>().Get(skillId);
                var skillRankInfo = Config.ConfigManager.Instance.GetParser<SkillRankInfoParser>().Get(skillInfo.Rank);
                // Example: a rank that needs 30 pieces shows the dot once 30 or more are held.
                if (MeManager.MainPlayer.GetItemAmount(kv.Key) >= skillRankInfo.Piece)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
