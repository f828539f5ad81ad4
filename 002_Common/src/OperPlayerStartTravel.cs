/*
 * Starts travel to a map index. The local travel state starts only on EC_Success, and the callback
 * gets every code.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerStartTravel
{
    public static void DoOperation(int mapIndex, Action<int> callback)
    {
        var req = new PlayerStartTravelRequest()
        {
            mapIndex = mapIndex
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.StartTravel, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.StartTravel(mapIndex);
            }
            callback?.Invoke(ec);
        });
    }
}
