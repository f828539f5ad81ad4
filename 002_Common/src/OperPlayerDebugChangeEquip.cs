using System.Collections.Generic;
using Common;

public class OperPlayerDebugChangeEquip
{
    /// <summary>
    /// GM: equips an item with the given levels on the entity; the change comes back as a
    /// modifaction, the reply is ignored.
    /// </summary>
    public static void DoOperation(int entityId, int equipId, int level, int upgradeLevel, List<int> refineLevels)
    {
        var req = new PlayerDebugChangeEquipRequest()
        {
            EntityId = entityId,
            EquipId = equipId,
            Level = level,
            UpgradeLevel = upgradeLevel,
            RefineLevels = refineLevels
        };
        MyNetwork.Instance.PlayerRPC(PacketId_Player.DebugChangeEquip, req, (data, ec) =>
        {
        });
    }
}
