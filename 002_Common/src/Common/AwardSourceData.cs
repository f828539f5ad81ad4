using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Why items were given or taken; subclasses carry the details.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(45579)]
    public class AwardSourceData : MySerializable
    {
        [Key(0)]
        public SourceOperate SourceOperate;

        public override ushort GetOpCode() => 45579;
    }
}
