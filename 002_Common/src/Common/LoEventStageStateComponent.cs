/*
 * Event component configured with stage entity ids and the states they must reach. The class adds
 * only its opcode on top of LoEventComponent, so firing is recorded through the inherited Fired
 * flag.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageStateCfg
    {
        public int LoEntityId;
        public int State;
    }

    [Serializable]
    public class LoEventStageStateComponentInfo : EcComponentInfo
    {
        public List<StageStateCfg> StateCfgs = new List<StageStateCfg>();
    }

    /// <summary>
    /// 关卡状态事件：StateCfgs中的关卡达到对应状态时触发
    /// </summary>
    [MessagePackObject()]
    public class LoEventStageStateComponent : LoEventComponent<LoEventStageStateComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 31414;
        }
    }
}
