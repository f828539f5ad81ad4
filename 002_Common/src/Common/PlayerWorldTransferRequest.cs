using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Teleports the player's character on map MapId to the entry EntryId.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(12412)]
    public class PlayerWorldTransferRequest : MySerializable
    {
        [Key(0)]
        public long MapId;

        [Key(1)]
        public int EntryId;

        public override ushort GetOpCode() => 12412;
    }
}
