using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Runs the touch behaviour Index of the stage entity EntityId on map MapId.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(33669)]
    public class PlayerStageTouchRequest : MySerializable
    {
        [Key(0)]
        public long MapId;

        [Key(1)]
        public int EntityId;

        [Key(2)]
        public int Index;

        public override ushort GetOpCode() => 33669;
    }
}
