using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Award source: the end of game GameId.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(49619)]
    public class AsGameEnd : AwardSourceData
    {
        [Key(1)]
        public long GameId;

        public override ushort GetOpCode() => 49619;
    }
}
