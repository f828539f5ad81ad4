/*
 * Random-state result. Each StageResultRandomStateInfo keeps candidate states and weights as two
 * separate int lists, and the component reads them through the result base's typed Info.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultRandomStateInfo
    {
        public List<int> States = new List<int>();
        public List<int> Weights = new List<int>();
    }

    [Serializable]
    public class StageResultRandomStateComponentInfo : EcComponentInfo
    {
        public List<StageResultRandomStateInfo> RandomStateInfoList = new List<StageResultRandomStateInfo>();
    }

    /// <summary>
    /// 关卡结果-随机状态：按权重随机关卡自身的新状态
    /// </summary>
    [MessagePackObject()]
    public class StageResultRandomStateComponent : StageResultComponent<StageResultRandomStateComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 7299;
        }
    }
}
