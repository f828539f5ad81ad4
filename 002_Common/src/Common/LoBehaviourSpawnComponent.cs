/*
 * Behaviour component configured with a list of Lo entity ids, each paired with a count.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class LoSpawnCfg
    {
        public int LoEntityId;
        /// <summary>
        /// Count defaults to 1, so an entry that only sets an id keeps a count of one.
        /// </summary>
        public int Count = 1;
    }

    [Serializable]
    public class LoBehaviourSpawnComponentInfo : EcComponentInfo
    {
        public List<LoSpawnCfg> SpawnCfgs = new List<LoSpawnCfg>();
    }
    
    [MessagePackObject()]
    public class LoBehaviourSpawnComponent : LoBehaviourComponent<LoBehaviourSpawnComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 29121;
        }
    }
}
