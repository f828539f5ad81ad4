/*
 * Upgrades the player's Jingjie with no payload. On success it raises Jingjie by one and removes
 * the items the server reports.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerUpgrade
{
    public static void DoOperation(Action<int> callback)
    {
        MyNetwork.Instance.PlayerRPC(PacketId_Player.Upgrade, null, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                // This is a local increment by one, not a value from the server.
                MeManager.MainPlayer.Jingjie++;

                var rep = data as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);
            }
            callback?.Invoke(ec);
        });
    }
}
