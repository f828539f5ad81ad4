/*
 * Equips the item at an index into a slot. It is mirrored locally only on EC_Success, and the
 * parameterless callback runs in every case.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerWearEquip
{
    public static void DoOperation(EquipPos pos, int index, Action callback)
    {
        var req = new PlayerWearEquipRequest()
        {
            EquipPos = pos,
            Index = index
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.WearEquip, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.WearEquip(pos, index);
            }
            callback?.Invoke();
        });
    }
}
