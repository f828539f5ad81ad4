/*
 * Repairs the furniture of the given class id. On success it removes the spent items, read as
 * PlayerRemoveItemsMsg, and fires the repaired event; the callback gets every code.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerRepairFurniture
{
    public static void DoOperation(int classId, Action<int> callback)
    {
        var req = new IntData()
        {
            Val = classId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.RepairFurniture, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerRemoveItemsMsg;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);

                MyEventManager.FireOnFurnitureRepaired(classId);
            }

            callback?.Invoke(ec);
        });
    }
}
