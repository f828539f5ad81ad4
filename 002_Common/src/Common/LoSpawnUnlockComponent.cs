/*
 * Lo component with no configuration or state of its own, only an opcode.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject()]
    public class LoSpawnUnlockComponent : LoBaseComponent
    {
        public override ushort GetOpCode()
        {
            return 38538;
        }
    }
}
