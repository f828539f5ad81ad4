using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Equipment refine: the materials removed and the refined property indices.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(49509)]
    public class PlayerEquipRefineResponse : MySerializable
    {
        [Key(0)]
        public PlayerRemoveItemsResponse RemoveItems;

        [Key(1)]
        public List<int> PropIndex;

        public override ushort GetOpCode() => 49509;
    }
}
