/*
 * Result that sets the stage's own state. Its Info lists the new state values, reached through the
 * typed Info of the result base.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultSelfStateUpdateComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// 关卡自身的新状态
        /// </summary>
        public List<int> StateList = new List<int>();
    }

    /// <summary>
    /// 关卡结果-自身状态更新
    /// </summary>
    [MessagePackObject()]
    public class StageResultSelfStateUpdateComponent : StageResultComponent<StageResultSelfStateUpdateComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 21640;
        }
    }
}
