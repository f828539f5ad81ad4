using Common;

namespace Common
{
    /// <summary>
    /// 关卡重置-可挑战次数-类型
    /// </summary>
    public enum StageResetType
    {
        /// <summary>
        /// 没有此项功能
        /// </summary>
        None = 0,

        /// <summary>
        ///  每日重置可挑战次数
        /// </summary>
        Daily = 1,

        /// <summary>
        /// 主城重生可挑战次数
        /// </summary>
        Reborn = 2,
    }
}
