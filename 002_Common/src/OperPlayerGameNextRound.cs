/*
 * Asks the server to advance the given game from its current round number. Only the error code
 * goes back, through the optional callback.
 */
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerGameNextRound
{
    /// <summary>
    /// curRound is sent as-is; comparing it with the server's round is left to the server.
    /// </summary>
    public static void DoOperation(long gameId, int curRound, Callback callback = null)
    {
        var req = new PlayerGameNextRoundRequest()
        {
            GameId = gameId,
            CurRound = curRound
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.GameNextRound, req, (data, ec) =>
        {
            if (callback != null)
            {
                callback(ec);
            }
        });
    }

    public delegate void Callback(int errCode);
}
