using Common;

namespace Common
{
    /// <summary>
    /// 技能距离类型
    /// </summary>
    public enum SkillRangeType
    {
        /// <summary>
        /// 近距离
        /// </summary>
        Near = 0,

        /// <summary>
        /// 远距离
        /// </summary>
        Far,

        /// <summary>
        /// 直线，沿施法者的朝向
        /// </summary>
        Straight,
    }
}
