using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// The player's new hang-up data. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(20692)]
    public class PlayerHangUpDataUpdateMsg : MySerializable
    {
        [Key(0)]
        public PlayerHangUpData HangUpData;

        public override ushort GetOpCode() => 20692;
    }
}
