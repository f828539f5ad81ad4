/*
 * Levels up the equipment at itemIndex by spending the given material amounts. On success it
 * removes the consumed items, stores the server's new level and exp, fires the level-up event and
 * reports the old and new levels.
 */
using System;
using System.Collections.Generic;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerEquipLevelUp
{
    public static void DoOperation(int itemIndex, Dictionary<int, int> materials, Action<int, int> callback)
    {
        var req = new PlayerEquipLevelUpRequest()
        {
            EquipIndex = itemIndex,
            Materials = materials
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.EquipLevelUp, req, (data, ec) =>
        {
            // The callback runs only on EC_Success, so a caller gets no notice when the request
            // fails.
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerEquipLevelUpResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.RemoveItems.Items, rep.RemoveItems.SourceData);

                var param = MeManager.MainPlayer.GetItem(itemIndex).GetParam<ItemParamEquip>();

                // The old level is read before the server value overwrites it. For example, level
                // 3 raised to 5 calls back with (3, 5).
                var oldLevel = param.Level;
                param.Level = rep.Level;
                param.Exp = rep.Exp;

                MyEventManager.FireOnEquipLevelUp(itemIndex);

                callback?.Invoke(oldLevel, param.Level);
            }
        });
    }
}
