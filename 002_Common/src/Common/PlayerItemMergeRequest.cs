using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Merges Amount of item ItemId. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(34886)]
    public class PlayerItemMergeRequest : MySerializable
    {
        [Key(0)]
        public int ItemId;

        [Key(1)]
        public int Amount;

        public override ushort GetOpCode() => 34886;
    }
}
