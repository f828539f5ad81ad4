using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// A map starts: its entities and its container.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(5000)]
    public class MapStartMsg : MySerializable
    {
        [Key(0)]
        public List<EcEntity> EntityList;

        [Key(1)]
        public EcContainer Container;

        public override ushort GetOpCode() => 5000;
    }
}
