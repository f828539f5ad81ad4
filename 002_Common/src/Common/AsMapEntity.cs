using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Award source: the entity at Pos on map MapId.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(981)]
    public class AsMapEntity : AwardSourceData
    {
        [Key(1)]
        public long MapId;

        [Key(2)]
        public Pos2d Pos;

        public override ushort GetOpCode() => 981;
    }
}
