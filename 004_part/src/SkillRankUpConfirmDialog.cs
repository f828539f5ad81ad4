/*
 * A confirmation view shown after a skill rank-up. It displays the skill icon, the new rank's
 * text, and a prop comparison between the given old and new level and rank.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Config;
using Config.Parser;

public class SkillRankUpConfirmDialog : MonoBehaviour
{
    public ItemIconSkill SkillIcon;
    public Text myRankText;
    public SkillPanelPropPanel myPropPanel;
    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    internal void Init(ItemData skillItem, int level, int rank, int nextLevel, int nextRank)
    {
        SkillIcon.Init(skillItem, true);
        // Only the new rank is written as text.
        myRankText.text = Formula.GetItemRankText(nextRank);
        myPropPanel.Init(skillItem.Id, level, rank, nextLevel, nextRank);
    }

}
