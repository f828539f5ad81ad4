using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Splits the items of ItemIndexDict (item index to amount). Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(30482)]
    public class PlayerItemSplitRequest : MySerializable
    {
        [Key(0)]
        public Dictionary<int, int> ItemIndexDict;

        public override ushort GetOpCode() => 30482;
    }
}
