/*
 * Result that grants moves without action-power cost. Its Info lists step counts, and the
 * component reads them through the typed Info of the result base.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultNotCostActionPowerComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// 之后免体力移动的步数
        /// </summary>
        public List<int> AffectTimesList = new List<int>();
    }

    /// <summary>
    /// 关卡结果-不需要体力：给触发者免体力移动的次数，行动实体由服务器创建
    /// </summary>
    [MessagePackObject()]
    public class StageResultNotCostActionPowerComponent : StageResultComponent<StageResultNotCostActionPowerComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 34607;
        }
    }
}
