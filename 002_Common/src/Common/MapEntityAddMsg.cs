using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// An entity added to the map ContainerId.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(5003)]
    public class MapEntityAddMsg : MySerializable
    {
        [Key(0)]
        public long ContainerId;

        [Key(1)]
        public EcEntity Entity;

        public override ushort GetOpCode() => 5003;
    }
}
