using Common;

namespace Common
{
    /// <summary>
    /// 技能目标类型
    /// </summary>
    public enum SkillTargetType
    {
        /// <summary>
        /// Pos is 0; later members number implicitly, so insert only at the end.
        /// </summary>
        Pos = 0,    //范围 

        Entity, //目标

        PosCanStand, //范围 可以站立判断
    }
}
