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
}
