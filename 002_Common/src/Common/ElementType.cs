namespace Common
{
    /// <summary>
    /// Elements start at 1 after None, so Jin is 1 and Hundun is 8.
    /// </summary>
    public enum ElementType
    {
        None = 0,
        Jin,
        Mu,
        Shui,
        Huo,
        Tu,
        Yin,
        Yang,
        Hundun,
    }
}
