/*
 * Upgrades the equipment at itemIndex. On success it removes the items the server says were spent,
 * raises the item's upgrade level locally and fires the upgrade event.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerEquipUpgrade
{
    public static void DoOperation(int itemIndex, Action callback)
    {
        var req = new IntData()
        {
            Val = itemIndex
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.EquipUpgrade, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                // The reply lists only the removed items. The new upgrade level is not sent and is
                // derived locally below.
                var rep = data as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);

                var param = MeManager.MainPlayer.GetItem(itemIndex).GetParam<ItemParamEquip>();
                // Adds exactly one per successful response, so the local value tracks the server
                // only if every success is processed once. The callback runs only on success.
                param.UpgradeLevel++;

                MyEventManager.FireOnEquipUpgrade(itemIndex);

                callback?.Invoke();
            }
        });
    }
}
