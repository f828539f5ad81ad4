/*
 * Fills the inherited prop rows with a skill's props at one level and rank. Each row is paired
 * with the value of the same prop at a second level and rank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

public class SkillPanelPropPanel : CharacterPanelPropPanelBase
{
    /// <summary>
    /// Compares a state with itself, so each row's next value equals its current one.
    /// </summary>
    public void Init(int skillId, int level, int rank, bool instant = true)
    {
        Init(skillId, level, rank, level, rank, true);
    }

    public void Init(int skillId, int level, int rank, int nextLevel, int nextRank, bool instant = true)
    {
        if(skillId == 11002)
            LogUtils.Info("aa");
        var items = Formula.CalcSkillViewProps(skillId, level, rank);
        var nextItems = Formula.CalcSkillViewProps(skillId, nextLevel, nextRank);
        int i = 0;
        // Rows are filled in order. Props beyond myPropItems.Count are dropped and unused rows are
        // hidden; for example, 3 props and 5 rows show rows 0 to 2 and hide rows 3 and 4.
        for (; i < items.Count; ++i)
        {
            if (i >= myPropItems.Count)
                break;
            myPropItems[i].gameObject.SetActive(true);
            myPropItems[i].Init(items[i].PropName, items[i].PropValue, GetPropValue(nextItems, items[i].PropName), instant);
        }
        for (; i < myPropItems.Count; ++i)
        {
            myPropItems[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first value with a matching name, or an empty string when the second state lacks
    /// that prop.
    /// </summary>
    string GetPropValue(List<Formula.ViewPropItem> list, string propName)
    {
        foreach (var item in list)
        {
            if (item.PropName == propName)
                return item.PropValue;
        }
        return string.Empty;
    }
}
