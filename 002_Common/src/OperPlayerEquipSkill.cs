/*
 * Equips the skill at item index into a slot of the given skill kind. The local equip is mirrored
 * only on EC_Success.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;
public class OperPlayerEquipSkill
{
    public static void DoOperation(ItemType skillKind, int slot, int index, Action callback)
    {
        var req = new PlayerEquipSkillRequest()
        {
            SkillKind = skillKind,
            Slot = slot,
            Index = index
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.EquipSkill, req, (data, ec) =>
        {
            if (ec == ErrCode.EC_Success)
            {
                MeManager.MainPlayer.EquipSkill(skillKind, slot, index);
            }
            // The callback takes no arguments and runs whether or not the request succeeded, so
            // callers must re-read player state to tell.
            callback?.Invoke();
        });
    }
}
