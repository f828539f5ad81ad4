/*
 * Sends a leave request for the given map id. The response and its code are ignored.
 */
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerLeaveMap
{
    public static void DoOperation(long mapId)
    {
        MyNetwork.Instance.PlayerRPC(PacketId_Player.LeaveMap, new LongData() { Val = mapId }, (data, ec) =>
        {
            
        });
    }
}
