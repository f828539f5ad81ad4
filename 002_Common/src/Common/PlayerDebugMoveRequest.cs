using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// GM: moves the entity EntityId of the debug game to the cell Pos.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(7540)]
    public class PlayerDebugMoveRequest : MySerializable
    {
        [Key(0)]
        public int EntityId;
        [Key(1)]
        public Pos2d Pos;

        public override ushort GetOpCode() => 7540;
    }
}
