/*
 * Result that adds action power. Its Info holds a list of whole-number amounts, reached typed
 * through the generic result base.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultAddActionPowerComponentInfo : EcComponentInfo
    {
        public List<int> ActionPowerList = new List<int>();
    }

    /// <summary>
    /// 关卡结果-添加体力：给触发者增加体力
    /// </summary>
    [MessagePackObject()]
    public class StageResultAddActionPowerComponent : StageResultComponent<StageResultAddActionPowerComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 22677;
        }
    }
}
