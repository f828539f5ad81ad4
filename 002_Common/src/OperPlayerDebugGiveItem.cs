using System.Collections.Generic;
using Common;

public class OperPlayerDebugGiveItem
{
    /// <summary>
    /// GM: gives count of an item to a player; the request is the list [playerId, itemId, count].
    /// The items arrive as an award push, the reply is ignored.
    /// </summary>
    public static void DoOperation(int playerId, int itemId, int count)
    {
        var req = new IntList()
        {
            Val = new List<int>() { playerId, itemId, count }
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.DebugGiveItem, req, (data, ec) =>
        {
        });
    }
}
