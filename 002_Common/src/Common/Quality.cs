namespace Common
{
    /// <summary>
    /// Values start at 0 while the tier labels above count from 1, so White is stored as 0.
    /// </summary>
    public enum Quality
    {
        /// <summary>
        /// 1 白
        /// </summary>
        White = 0,
        /// <summary>
        /// 2 蓝
        /// </summary>
        Blue = 1,
        /// <summary>
        /// 3 紫
        /// </summary>
        Purple = 2,
        /// <summary>
        /// 4 橙
        /// </summary>
        Orange = 3,
        /// <summary>
        /// 5 神器
        /// </summary>
        Gold = 4,
    }
}
