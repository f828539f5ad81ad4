using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Starts the battle behaviour Index of the stage entity EntityId on map MapId.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(10893)]
    public class PlayerStageBattleRequest : MySerializable
    {
        [Key(0)]
        public long MapId;

        [Key(1)]
        public int EntityId;

        [Key(2)]
        public int Index;

        public override ushort GetOpCode() => 10893;
    }
}
