using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// An entity added to the game.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(4006)]
    public class GameEntityAddMsg : MySerializable
    {
        [Key(0)]
        public EcEntity Entity;

        public override ushort GetOpCode() => 4006;
    }
}
