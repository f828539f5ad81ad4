using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// GM: equips EquipId on the entity EntityId with the given levels (see DebugChangeEquipModifaction).
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(1190)]
    public class PlayerDebugChangeEquipRequest : MySerializable
    {
        [Key(0)]
        public int EntityId;
        [Key(1)]
        public int EquipId;
        [Key(2)]
        public int Level;
        [Key(3)]
        public int UpgradeLevel;
        [Key(4)]
        public List<int> RefineLevels;

        public override ushort GetOpCode() => 1190;
    }
}
