using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// A home random reward: Count of ItemId in Slot. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(27798)]
    public class PlayerHomeRandomRewardMsg : MySerializable
    {
        [Key(0)]
        public int Slot;

        [Key(1)]
        public int ItemId;

        [Key(2)]
        public int Count;

        public override ushort GetOpCode() => 27798;
    }
}
