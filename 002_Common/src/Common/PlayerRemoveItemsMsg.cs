using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Items (item index to amount) the server removed, and why.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(25421)]
    public class PlayerRemoveItemsMsg : MySerializable
    {
        [Key(0)]
        public Dictionary<int, int> Items;

        [Key(1)]
        public AwardSourceData SourceData;

        public override ushort GetOpCode() => 25421;
    }
}
