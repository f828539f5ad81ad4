namespace Common
{
    /// <summary>
    /// 属性类型
    /// < 1000：战斗属性 0000-0999
    /// 1000-1999：玩家属性
    /// </summary>

    public enum PropType
    {
        /// <summary>
        /// 默认
        /// </summary>
        None= 0,
        /// <summary>
        /// 攻击
        /// </summary>
        Attack = 1,
        /// <summary>
        /// 防御
        /// </summary>
        Defence = 2,
        /// <summary>
        /// 生命
        /// </summary>
        MaxHp = 3,
        /// <summary>
        /// 速度
        /// </summary>
        Speed = 4,
        /// <summary>
        /// 法力上限
        /// </summary>
        MaxMp = 5,

        /// <summary>
        /// 格挡
        /// </summary>
        Block = 20,
        /// <summary>
        /// 装备基础精准
        /// </summary>
        BasePrecise = 21,
        /// <summary>
        /// 精准
        /// </summary>
        Precise = 22,
        /// <summary>
        /// 暴击率
        /// </summary>
        CritRate = 23,
        /// <summary>
        /// 装备基础闪避暴击
        /// </summary>
        BaseCritAvoid = 24,
        /// <summary>
        /// 闪避暴击
        /// </summary>
        CritAvoid = 25,
        /// <summary>
        /// 效果命中
        /// </summary>
        EffectRate = 26,
        /// <summary>
        /// 装备基础效果闪避
        /// </summary>
        BaseEffectDodge = 27,
        /// <summary>
        /// 效果闪避
        /// </summary>
        EffectDodge = 28,
        /// <summary>
        /// 装备基础效果命中
        /// </summary>
        BaseEffectRate = 29,

        /// <summary>
        /// 最大血量百分比
        /// </summary>
        MaxHpPercent = 50,
        /// <summary>
        /// 攻击力百分比
        /// </summary>
        AttackPercent = 51,
        /// <summary>
        /// 防御力百分比
        /// </summary>
        DefencePercent = 52,
        /// <summary>
        /// 速度百分比
        /// </summary>
        SpeedPercent = 53,
        /// <summary>
        /// 暴击率百分比
        /// </summary>
        CritRatePercent = 54,
        /// <summary>
        /// 暴击威力百分比
        /// </summary>
        CritPowerPercent = 55,
        /// <summary>
        /// 闪避暴击百分比
        /// </summary>
        CritAvoidPercent = 56,
        /// <summary>
        /// 防暴击百分比
        /// </summary>
        CritDefPercent = 57,
        /// <summary>
        /// 格挡概率百分比
        /// </summary>
        BlockPercent = 58,
        /// <summary>
        /// 格挡值百分比
        /// </summary>
        BlockValuePercent = 59,
        /// <summary>
        /// 闪避格挡百分比
        /// </summary>
        BlockAvoidPercent = 60,
        /// <summary>
        /// 破防百分比
        /// </summary>
        BlockPenetratePercent = 61,
        /// <summary>
        /// 效果命中百分比
        /// </summary>
        EffectRatePercent = 62,
        /// <summary>
        /// 效果闪避百分比
        /// </summary>
        EffectDodgePercent = 63,
        /// <summary>
        /// 伤害增加百分比
        /// </summary>
        DmgAddPercent = 64,
        /// <summary>
        /// 伤害减少百分比
        /// </summary>
        DmgReducePercent = 65,

        /// <summary>
        /// 移动距离
        /// </summary>
        MoveDist = 100,
        /// <summary>
        /// 吸血
        /// </summary>
        SuckHp = 101,
        /// <summary>
        /// 生命再生
        /// </summary>
        RecoverHp = 102,
        /// <summary>
        /// 反弹
        /// </summary>
        Reflect = 103,
        /// <summary>
        /// 治疗
        /// </summary>
        Cure = 104,
        /// <summary>
        /// 伤害加成
        /// </summary>
        DmgAdd = 105,
        /// <summary>
        /// 伤害减免
        /// </summary>
        DmgReduce = 106,

        /// <summary>
        /// 冷却
        /// </summary>
        CD = 150,

        /// <summary>
        /// 技能1概率
        /// </summary>
        SkillAttack1 = 200,
        /// <summary>
        /// 技能2概率
        /// </summary>
        SkillAttack2 = 201,
        /// <summary>
        /// 技能3概率
        /// </summary>
        SkillAttack3 = 202,
        /// <summary>
        /// 技能4概率
        /// </summary>
        SkillAttack4 = 203,

        /// <summary>
        /// 技能1值
        /// </summary>
        SkillAttackValue1 = 210,
        /// <summary>
        /// 技能2值
        /// </summary>
        SkillAttackValue2 = 211,
        /// <summary>
        /// 技能3值
        /// </summary>
        SkillAttackValue3 = 212,
        /// <summary>
        /// 技能4值
        /// </summary>
        SkillAttackValue4 = 213,

        /// <summary>
        /// 体力
        /// </summary>
        ActionPower = 1000,
        /// <summary>
        /// 挂机经脉加速度
        /// </summary>
        HangUpJingliAddSpeed = 1001,
        /// <summary>
        /// 挂机感悟加速度
        /// </summary>
        HangUpGanwuAddSpeed = 1002,
        /// <summary>
        /// 挂机经验加速度
        /// </summary>
        HangUpExpAddSpeed = 1003,
    }
}
