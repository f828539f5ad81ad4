/*
 * Lo component whose info holds an active flag and an index, read through LoBaseComponent's typed
 * Info.
 */
using System;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class LoWorldEntryComponentInfo : EcComponentInfo
    {
        public bool Active;
        public int Index;
    }

    [MessagePackObject()]
    public class LoWorldEntryComponent : LoBaseComponent<LoWorldEntryComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 4257;
        }
    }
}
