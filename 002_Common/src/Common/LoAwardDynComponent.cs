using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject()]
    public class LoAwardDynComponent : LoBaseComponent<LoAwardDynComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 34989;
        }
    }
}
