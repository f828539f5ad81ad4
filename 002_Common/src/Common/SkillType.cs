using Common;

namespace Common
{
    /// <summary>
    /// 技能作用类型
    /// </summary>
    public enum SkillType
    {
        /// <summary>
        /// Values follow declaration order from 0; reordering changes stored codes.
        /// </summary>
        Attack = 0,     //普通攻击

        Debuff,         //负面

        Buff,           //正面

        Cure,           //治疗
    }
}
