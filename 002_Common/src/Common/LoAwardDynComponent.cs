/*
 * Marker component on LoBaseComponent. Its typed info is empty, so it carries no configuration of
 * its own.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    [System.Serializable]
    public class LoAwardDynComponentInfo : EcComponentInfo
    {
    }

    [MessagePackObject()]
    public class LoAwardDynComponent : LoBaseComponent<LoAwardDynComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 34989;
        }
    }
}
