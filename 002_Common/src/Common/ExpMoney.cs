namespace Common
{
    /// <summary>
    /// The item ids of experience and money.
    /// </summary>
    public enum ExpMoney
    {
        Exp = Const.PlayerExpItemId,
        Gold = Const.MoneyId,
    }
}
