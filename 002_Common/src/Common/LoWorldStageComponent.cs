/*
 * Lo component whose info holds one integer state value, exposed through LoBaseComponent's typed
 * Info.
 */
using System;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class LoWorldStageComponentInfo : EcComponentInfo
    {
        public int State;
    }

    [MessagePackObject()]
    public class LoWorldStageComponent : LoBaseComponent<LoWorldStageComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 46325;
        }
    }
}
