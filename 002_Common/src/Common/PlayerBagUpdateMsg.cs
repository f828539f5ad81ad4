using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// The count of the item at Index. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(3012)]
    public class PlayerBagUpdateMsg : MySerializable
    {
        [Key(0)]
        public int Index;

        [Key(1)]
        public int Count;

        public override ushort GetOpCode() => 3012;
    }
}
