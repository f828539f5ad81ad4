/*
 * Holds the name strings for windows. Each value is the key WindowManager passes to its loader and
 * uses in its cache, so it must exactly match the prefab name the loader looks for, under
 * Bundles/Prefabs/UI/ with the default Resources loader. The fields are static but not readonly or
 * const, so code can reassign them, and later Popup, Close and cache lookups would then use the
 * new value. String and string both name System.String, so mixing them makes no difference.
 */
using System;
using UnityEngine;

public class WindowName
{
    /// <summary>
    /// The blocking and non-blocking message dialogs are separate prefabs and therefore separate
    /// cache entries, so each can be open independently.
    /// </summary>
    public static String MESSAGE_DIALOG_BLOCK = "MessageDialogBlock";
    public static String MESSAGE_DIALOG = "MessageDialog";

    public static string CONFIRM_DIALOG = "ConfirmDialog";

    //奖励表现
    public static string AWARD_PANEL = "AwardPanel";
    public static string AWARD_LIST_PANEL = "AwardListPanel";
    //背包
    public static string PLAYER_BAG_PANEL = "PlayerBagPanel";
    public static string ITEM_INFO_DIALOG = "ItemInfoDialog";
    public static string MOP_UP_RESULT_PANEL = "MopUpResultPanel";

    #region 装备相关
    /// <summary>
    /// The regions only group names for reading; they do not affect loading or caching.
    /// </summary>
    public static string EQUIP_PANEL = "EquipPanel";
    public static string EQUIP_UPGRADE_CONFIRM_DIALOG = "EquipUpgradeConfirmDialog";
    public static string EQUIP_REFINE_CONFIRM_DIALOG = "EquipRefineConfirmDialog";
    public static string LEVEL_UP_CONFIRM_DIALOG = "LevelUpConfirmDialog";
    public static string UPGRADE_CONFIRM_DIALOG = "UpgradeConfirmDialog";
    #endregion

    #region 技能相关
    public static string SKILL_PANEL = "SkillPanel";
    public static string SKILL_MERGE_CONFIRM_DIALOG = "SkillMergeConfirmDialog";
    public static string SKILL_RANK_UP_CONFIRM_DIALOG = "SkillRankUpConfirmDialog";
    #endregion

    //角色升级
    public static string CHARACTER_UPGRADE_PANEL = "CharacterUpgradePanel";
    //峒穴
    public static string BAGUALU_PANEL = "BagualuPanel";
    //图鉴
    public static string PICTURE_INFO_PANEL = "PictureInfoPanel";
    
    //秘境
    public static string STAGE_SECRET_AREA_PANEL = "StageSecretAreaPanel";
    //秘境挑战列表
    public static string STAGE_SECRET_AREA_LIST_PANEL = "StageSecretAreaListPanel";

    public static string STAGE_DEMON_BATTLEFIELD_PANEL = "StageDemonBattlefieldPanel";

    //抽卡
    public static string GACHA_PANEL = "GachaPanel";
    /// <summary>
    /// Values are compared as plain strings, so case and spelling must match the asset exactly.
    /// </summary>
    public static string PLAYER_INITIAL_PANEL = "PlayerInitialPanel";

    //坐标跳转
    public static string WORLD_TRANSFER_DIALOG = "WorldTransferDialog";

    public static string LOCATION_SELECT_PANEL = "LocationSelectPanel";

    //家具维修
    public static string FURNITURE_REPAIR_DIALOG = "FurnitureRepaireDialog";
    //家具
    public static string FURNITURE_DIALOG = "FurnitureDialog";
    //挂机奖励
    public static string HANG_UP_REWARD_PANEL = "HangUpRewardPanel";

    //机缘开始
    public static string EXPLORE_START_PANEL = "ExploreStartPanel";
    //机缘战斗
    public static string EXPLORE_END_PANEL = "ExploreEndPanel";
    //对话
    public static string TALK_DIALOG = "TalkDialog";

    //捷径挂机
    public static string FAST_HANG_UP_PANEL = "FastHangUpPanel";

    //解锁界面提示
    public static string UNLOCK_MAP_NOTIFY_UI = "UnlockMapNotifyUI";
    /// <summary>
    /// Two notify windows with distinct names have distinct cache entries and can be open together.
    /// </summary>
    public static string UNLOCK_PICTURE_NOTIFY_UI = "UnlockPictureNotifyUI";
}
