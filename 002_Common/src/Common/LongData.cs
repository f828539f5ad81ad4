using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// This wraps a single long.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(2007)]
    public class LongData : MySerializable
    {
        [Key(0)]
        public long Val;

        public override ushort GetOpCode() => 2007;
    }
}
