/*
 * Behaviour component configured with pairs of a Lo entity id and a target state value.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class LoStateUpdateCfg
    {
        public int LoEntityId;
        public int State;
    }

    [Serializable]
    public class LoBehaviourStateUpdateComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// Unlike the spawn list, CfgList has no initializer, so it stays null unless the
        /// configuration fills it.
        /// </summary>
        public List<LoStateUpdateCfg> CfgList;
    }

    [MessagePackObject()]
    public class LoBehaviourStateUpdateComponent : LoBehaviourComponent<LoBehaviourStateUpdateComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 47925;
        }
    }
}
