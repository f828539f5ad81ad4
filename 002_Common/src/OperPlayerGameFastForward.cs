/*
 * Asks the server to fast-forward the game with the given id. The response and its code are
 * ignored.
 */
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerGameFastForward
{
    public static void DoOperation(long gameId)
    {
        var req = new LongData()
        {
            Val = gameId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.GameFastForward, req, (data, ec) =>
        {
            
        });
    }
}
