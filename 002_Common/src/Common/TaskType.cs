namespace Common
{
    /// <summary>
    /// Achievement is 0 and is the only member, so a default value reads as Achievement.
    /// </summary>
    public enum TaskType
    {
        /// <summary>
        /// 成就
        /// </summary>
        Achievement = 0,
    }
}
