using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Levels up the equipment at EquipIndex, eating Materials (item index to amount).
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(17206)]
    public class PlayerEquipLevelUpRequest : MySerializable
    {
        [Key(0)]
        public int EquipIndex;

        [Key(1)]
        public Dictionary<int, int> Materials;

        public override ushort GetOpCode() => 17206;
    }
}
