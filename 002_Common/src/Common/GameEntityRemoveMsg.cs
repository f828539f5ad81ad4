using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// An entity removed from the game, with the data its removal carries.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(4005)]
    public class GameEntityRemoveMsg : MySerializable
    {
        [Key(0)]
        public int EntityId;

        [Key(1)]
        public MySerializable UserData;

        public override ushort GetOpCode() => 4005;
    }
}
