using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// A modifaction to run on the map ContainerId.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(5005)]
    public class MapModifactionMsg : MySerializable
    {
        [Key(0)]
        public long ContainerId;

        [Key(1)]
        public EcModifaction Modifaction;

        public override ushort GetOpCode() => 5005;
    }
}
