namespace Common
{
    /// <summary>
    /// 品阶. Values are the skill rank numbers: Formula.CalcPlayerSkillNextRank steps 0, 3, 6, then
    /// one by one up to Formula.MaxRank (14).
    /// </summary>
    public enum Rank
    {
        Fan = 0,
        Yellow = 1,
        Green = 2,
        Blue = 3,
        Purple = 4,
        Gold = 5,
        Diao = 6,
        Red = 7,
        HeiJin = 8,
        Fang = 9,
        Te1 = 10,
        Te2 = 11,
        Te3 = 12,
        Te4 = 13,
        Te5 = 14,
    }
}
