using Common;

namespace Common
{
    /// <summary>
    /// Item is 0, the only member, so a default value reads as Item.
    /// </summary>
    public enum TimeLimitType
    {
        /// <summary>
        /// 道具
        /// </summary>
        Item = 0,
    }
}
