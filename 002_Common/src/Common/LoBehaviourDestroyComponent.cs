/*
 * Behaviour component whose info names a single Lo entity id. It has no runtime state besides that
 * configuration.
 */
using System;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class LoBehaviourDestroyComponentInfo : EcComponentInfo
    {
        public int LoEntityId;
    }

    [MessagePackObject()]
    public class LoBehaviourDestroyComponent : LoBehaviourComponent<LoBehaviourDestroyComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 30866;
        }
    }
}
