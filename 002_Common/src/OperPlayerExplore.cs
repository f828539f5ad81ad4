/*
 * Sends the world map index to explore. The explore event fires and the callback runs for every
 * returned code, success or failure alike.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerExplore
{
    public static void DoOperation(int worldMapIndex, Action<int> callback)
    {
        var req = new IntData()
        {
            Val = worldMapIndex
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.Explore, req, (data, ec) =>
        {
            MyEventManager.FireOnPlayerExplore(worldMapIndex);
            callback?.Invoke(ec);
        });
    }
}
