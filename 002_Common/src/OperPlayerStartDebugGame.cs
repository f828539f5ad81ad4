/*
 * Sends a start-debug-game request with no payload. The response is ignored.
 */
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerStartDebugGame
{
    public static void DoOperation()
    {
        MyNetwork.Instance.PlayerRPC(PacketId_Player.StartDebugGame, null, (data, ec) =>
        {
            
        });
    }
}
