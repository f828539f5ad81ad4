using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// The items (item index to amount) an operation removed, and why.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(59092)]
    public class PlayerRemoveItemsResponse : MySerializable
    {
        [Key(0)]
        public Dictionary<int, int> Items;

        [Key(1)]
        public AwardSourceData SourceData;

        public override ushort GetOpCode() => 59092;
    }
}
