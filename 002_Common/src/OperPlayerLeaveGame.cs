/*
 * Leaves the game with the given id. The current game reference is cleared when any response
 * arrives.
 */
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerLeaveGame
{
    public static void DoOperation(long gameId)
    {
        var req = new LongData()
        {
            Val = gameId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.LeaveGame, req, (data, ec) =>
        {
            // Cleared regardless of ec, so a failed leave still drops the local game.
            MeManager.Instance.Game = null;
        });
    }
}
