using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Opens chest ChestId OpenCount times paying with CostItemId. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(5550)]
    public class PlayerOpenChestRequest : MySerializable
    {
        [Key(0)]
        public int ChestId;

        [Key(1)]
        public int OpenCount;

        [Key(2)]
        public int CostItemId;

        public override ushort GetOpCode() => 5550;
    }
}
