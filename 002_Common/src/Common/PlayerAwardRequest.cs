using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Awards DataList for SourceData. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(6814)]
    public class PlayerAwardRequest : MySerializable
    {
        [Key(0)]
        public List<PlayerSingleAwardData> DataList;

        [Key(1)]
        public AwardSourceData SourceData;

        public override ushort GetOpCode() => 6814;
    }
}
