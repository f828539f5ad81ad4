using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Removal data at game end: the stage entity and its state. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(15716)]
    public class PlayerGameEndUserData : MySerializable
    {
        [Key(0)]
        public int EntityId;

        [Key(1)]
        public int StateIndex;

        public override ushort GetOpCode() => 15716;
    }
}
