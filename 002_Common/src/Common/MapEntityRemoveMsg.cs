using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// An entity removed from the map ContainerId, with the data its removal carries.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(5004)]
    public class MapEntityRemoveMsg : MySerializable
    {
        [Key(0)]
        public long ContainerId;

        [Key(1)]
        public int EntityId;

        [Key(2)]
        public MySerializable UserData;

        public override ushort GetOpCode() => 5004;
    }
}
