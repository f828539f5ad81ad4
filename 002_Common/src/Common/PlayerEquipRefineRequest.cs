using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Refines the equipment at EquipIndex with the items at MaterialsIndex.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(49353)]
    public class PlayerEquipRefineRequest : MySerializable
    {
        [Key(0)]
        public int EquipIndex;

        [Key(1)]
        public List<int> MaterialsIndex;

        public override ushort GetOpCode() => 49353;
    }
}
