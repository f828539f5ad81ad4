using Common;

namespace Common
{
    /// <summary>
    /// Item is 0, so a default value reads as Item.
    /// </summary>
    public enum TimeLimitType
    {
        /// <summary>
        /// 道具
        /// </summary>
        Item = 0,
        /// <summary>
        /// 收集道具
        /// </summary>
        CollectionItem = 1,
    }
}
