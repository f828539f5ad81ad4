/*
 * Removes the skill of a kind from a slot. The local removal happens only on EC_Success, and the
 * parameterless callback runs in every case.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerTakeOffSkill
{
    public static void DoOperation(ItemType skillKind, int slot, Action callback)
    {
        var req = new PlayerTakeOffSkillRequest()
        {
            SkillKind = skillKind,
            Slot = slot
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.TakeOffSkill, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.TakeOffSkill(skillKind, slot);
            }
            callback?.Invoke();
        });
    }
}
