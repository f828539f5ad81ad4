/*
 * Skill piece icon that, along with the base red dot, initializes its required
 * SkillCanMergeRedDotItem with this item's class id.
 */
using Common;
using UnityEngine;

[RequireComponent(typeof(SkillCanMergeRedDotItem))]
public class ItemIconSkillPiece : ItemIcon
{
    public override void InitRedDot(bool active)
    {
        base.InitRedDot(active);

        GetComponent<SkillCanMergeRedDotItem>().Init(myInfo.ClassId);
    }
}
