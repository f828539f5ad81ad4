/*
 * Tags a tab toggle object with one of the tab kinds below, so panels can find a tab by its kind.
 */
using UnityEngine;

public class CommonTabPanelToggle : MonoBehaviour
{
    public enum CommonTabPanelToggleType
    {
        LevelUp,
        Upgrade,
        RankUp,
        Refine,
        Prop,//属性
        MainSkill,
        ActiveSkill,
        Equip,
        Merge,
        Split//拆分碎片(缺一时),
    }

    public CommonTabPanelToggleType myToggleType;
}
