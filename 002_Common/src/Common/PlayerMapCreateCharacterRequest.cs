using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Creates the player's character on map MapId at entry EntryIndex. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(55939)]
    public class PlayerMapCreateCharacterRequest : MySerializable
    {
        [Key(0)]
        public long MapId;

        [Key(1)]
        public int EntryIndex;

        public override ushort GetOpCode() => 55939;
    }
}
