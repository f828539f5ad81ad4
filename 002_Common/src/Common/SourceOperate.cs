namespace Common
{
    /// <summary>
    /// Values 0 to 21 are explicit, but later members are implicit. RepairFurniture is 22,
    /// HomeRandomReward 23, FurnitureLevelUp 24, WorldProgress 25, FixedReward 26 and FastHangUp
    /// 27.
    /// </summary>
    public enum SourceOperate
    {
        #region 使用

        /// <summary>
        /// 战斗结束
        /// </summary>
        GameEnd = 0,

        #endregion

        #region 世界

        /// <summary>
        /// 世界关卡奖励
        /// </summary>
        WorldStageAward = 1,

        /// <summary>
        /// 玩家初始化
        /// </summary>
        PlayerInit = 2,

        /// <summary>
        /// 世界关卡消耗
        /// </summary>
        WorldSubmitCost = 3,

        /// <summary>
        /// 道具合并
        /// </summary>
        ItemMerge = 4,

        #endregion

        #region 技能，武器

        /// <summary>
        /// 技能等级提升
        /// </summary>
        SkillLevelUp = 5,

        /// <summary>
        /// 技能合并
        /// </summary>
        SkillMerge = 6,

        /// <summary>
        /// 技能进阶
        /// </summary>
        SkillRankUp = 7,

        #endregion

        #region 玩家

        /// <summary>
        /// 玩家升级
        /// </summary>
        PlayerLevelUp = 8,

        /// <summary>
        /// 玩家升阶
        /// </summary>
        PlayerUpgrade = 9,

        #endregion

        #region 关卡

        /// <summary>
        /// 关卡开启
        /// </summary>
        StageStart = 10,

        /// <summary>
        /// 关卡扫荡
        /// </summary>
        StageMopUp = 11,

        #endregion

        #region 装备

        /// <summary>
        /// 装备升级
        /// </summary>
        EquipLevelUp = 12,

        /// <summary>
        /// 装备升阶
        /// </summary>
        EquipUpgrade = 13,

        /// <summary>
        /// 装备精炼
        /// </summary>
        EquipRefine = 14,

        #endregion

        #region 道具

        /// <summary>
        /// Explicit numbers run in sequence across regions, so each region continues the previous
        /// count.
        /// </summary>
        OpenChest = 15,

        ItemSplit = 16,

        #endregion

        #region 成就

        Achievement = 17,

        #endregion

        #region 挂机

        HangUp = 18,

        #endregion

        #region GM

        GmGive = 19,

        #endregion

        #region 探索

        ExploreCost = 20,

        #endregion

        #region 家园

        /// <summary>
        /// Members after this one follow on from 21, so inserting above them shifts every later
        /// value.
        /// </summary>
        FruitTree = 21,

        /// <summary>
        /// 家具修缮
        /// </summary>
        RepairFurniture,

        /// <summary>
        /// 家园奖励采集
        /// </summary>
        HomeRandomReward,

        /// <summary>
        /// 家具升级
        /// </summary>
        FurnitureLevelUp,

        #endregion

        /// <summary>
        /// 世界地图进度奖励
        /// </summary>
        WorldProgress,

        /// <summary>
        /// 固定值的奖励
        /// </summary>
        FixedReward,

        /// <summary>
        /// 加速挂机
        /// </summary>
        FastHangUp,

        #region 奖励列表（DefAwardHandler弹出奖励列表）
        RewardGainMsg,
        MapMeritAward,
        QuestionAnswer,
        #endregion

        /// <summary>
        /// 普通礼物（DefAwardHandler弹出单个奖励）
        /// </summary>
        PlayerOrdinaryGift,
    }
}
