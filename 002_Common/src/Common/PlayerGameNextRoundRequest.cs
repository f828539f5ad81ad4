using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Asks for the round after CurRound of game GameId. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(3009)]
    public class PlayerGameNextRoundRequest : MySerializable
    {
        [Key(0)]
        public long GameId;

        [Key(1)]
        public int CurRound;

        public override ushort GetOpCode() => 3009;
    }
}
