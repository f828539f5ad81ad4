/*
 * Refines the equipment at itemIndex using the listed material item indexes. On success it removes
 * the spent items, raises the refine levels the server names, fires the refine notice and passes
 * those indexes to the callback.
 */
using System;
using System.Collections.Generic;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerEquipRefine
{
    public static void DoOperation(int itemIndex, List<int> materialIndex, Action<List<int>> callback)
    {
        var req = new PlayerEquipRefineRequest()
        {
            EquipIndex = itemIndex,
            MaterialsIndex = materialIndex
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.EquipRefine, req, (data, ec) =>
        {
            // Nothing local happens, and the callback does not run, unless the code is EC_Success.
            if (ec == ErrCode.EC_Success)
            {
                var rep = data as PlayerEquipRefineResponse;
                MeManager.MainPlayer.RemoveItemByIndex(rep.RemoveItems.Items, rep.RemoveItems.SourceData);

                var param = MeManager.MainPlayer.GetItem(itemIndex).GetParam<ItemParamEquip>();

                // Each entry indexes RefineLevel and adds one to it. A repeated index adds once
                // per repeat, so [0, 2, 2] raises slot 0 by 1 and slot 2 by 2.
                foreach (var e in rep.PropIndex)
                {
                    param.RefineLevel[e] += 1;
                }

                MeManager.MainPlayer.FireEquipRefine(itemIndex);

                callback?.Invoke(rep.PropIndex);
            }
        });
    }
}
