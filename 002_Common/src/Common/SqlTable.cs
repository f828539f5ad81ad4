/*
 * Three tables numbered implicitly: Global 0, Player 1, AccountData 2.
 */
namespace Common
{
    public enum SqlTable
    {
        Global = 0,

        Player,

        AccountData,
    }
}
