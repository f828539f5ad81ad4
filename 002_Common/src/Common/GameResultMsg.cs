using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// The result of a game.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(4001)]
    public class GameResultMsg : MySerializable
    {
        [Key(0)]
        public bool Win;

        public override ushort GetOpCode() => 4001;
    }
}
