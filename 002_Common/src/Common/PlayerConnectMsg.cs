using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Sent on player connect: server time, the connection handle and the player.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(3000)]
    public class PlayerConnectMsg : MySerializable
    {
        [Key(0)]
        public long Time;

        [Key(1)]
        public int Handle;

        [Key(2)]
        public Player Player;

        public override ushort GetOpCode() => 3000;
    }
}
