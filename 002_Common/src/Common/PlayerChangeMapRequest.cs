using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Changes to the map of MapType and ClassId. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(3014)]
    public class PlayerChangeMapRequest : MySerializable
    {
        [Key(0)]
        public MapType MapType;

        [Key(1)]
        public int ClassId;

        public override ushort GetOpCode() => 3014;
    }
}
