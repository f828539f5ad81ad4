/*
 * Takes off the equipment in a slot. The local change happens only on success, while the callback
 * runs without a code in every case.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerTakeOffEquip
{
    public static void DoOperation(EquipPos pos, Action callback)
    {
        var req = new PlayerTakeOffEquipRequest()
        {
            EquipPos = pos
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.TakeOffEquip, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.TakeoffEquip(pos);
            }
            callback?.Invoke();
        });
    }
}
