/*
 * Result that changes hit points by percentage. Its Info holds signed float fractions, and the
 * component reads them typed through the result base's Info.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultModifyHpPercentComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// hp百分比的增减，如-0.2为扣除20%最大生命
        /// </summary>
        public List<float> HpPercentList = new List<float>();
    }

    /// <summary>
    /// 关卡结果-修改hp百分比：修改触发者的hp百分比，限制在0到1之间
    /// </summary>
    [MessagePackObject()]
    public class StageResultModifyHpPercentComponent : StageResultComponent<StageResultModifyHpPercentComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 51661;
        }
    }
}
