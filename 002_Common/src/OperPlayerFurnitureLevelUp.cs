/*
 * Levels up the furniture of the given class id. On success it removes the spent items, raises the
 * furniture level by one and fires an event.
 */
using System;
using Common;
using Config;
using Newtonsoft.Json.Linq;
public class OperPlayerFurnitureLevelUp
{
    public static void DoOperation(int classId, Action<int> callback)
    {
        var req = new IntData()
        {
            Val = classId
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.FurnitureLevelUp, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                // The reply is read as PlayerRemoveItemsMsg here, not as PlayerRemoveItemsResponse
                // like most operations.
                var rep = data as PlayerRemoveItemsMsg;
                MeManager.MainPlayer.RemoveItemByIndex(rep.Items, rep.SourceData);

                MeManager.MainPlayer.GetItemById(classId).GetParam<ItemParamFurniture>().Level++;

                MyEventManager.FireOnFurnitureLevelUp(classId);

                // The speed is refreshed only for furniture whose configured prop type is
                // HangUpJingliAddSpeed. The speed is recalculated from all of the player's props,
                // not just this item, and then truncated to int.
                if (ConfigManager.Instance.GetParser<FurnitureInfoParser>().Get(classId).PropType == PropType.HangUpJingliAddSpeed)
                {
                    ItemData jingliItem = MeManager.MainPlayer.GetItemById(Const.JingliId);
                    int prop = (int)BattleFormula.GetProp(MeManager.MainPlayer.CalcProps(), PropType.HangUpJingliAddSpeed);
                    jingliItem.UpdateAutoIncreaseSpeed(prop); // 更新速度
                }
            }

            callback?.Invoke(ec);
        });
    }
}
