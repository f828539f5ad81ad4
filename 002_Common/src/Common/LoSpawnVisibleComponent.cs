/*
 * Lo component with no configuration or state of its own, only an opcode.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject()]
    public class LoSpawnVisibleComponent : LoBaseComponent
    {
        public override ushort GetOpCode()
        {
            return 49633;
        }
    }
}
