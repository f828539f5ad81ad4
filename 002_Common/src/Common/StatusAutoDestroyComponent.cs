/*
 * Status component with no fields or behaviour of its own beyond StatusBaseComponent.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject()]
    public class StatusAutoDestroyComponent : StatusBaseComponent
    {
        public override ushort GetOpCode()
        {
            return 30110;
        }
    }
}
