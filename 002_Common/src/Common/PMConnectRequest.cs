using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Player-manager connect: the player id and cookie from AAA login and the client version.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(2301)]
    public class PMConnectRequest : MySerializable
    {
        [Key(0)]
        public long PlayerId;

        [Key(1)]
        public int Cookie;

        [Key(2)]
        public string Version;

        public override ushort GetOpCode() => 2301;
    }
}
