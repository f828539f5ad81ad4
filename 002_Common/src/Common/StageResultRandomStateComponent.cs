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
        public override void Apply(EcEntity entity, int index)
        {
            if (index < 0 || index >= Info.RandomStateInfoList.Count)
                return;
            var info = Info.RandomStateInfoList[index];
            if (info.States.Count == 0)
                return;
            StageStateUpdateModifaction.Run(Entity, new WeightRandomSelector(info.States, info.Weights).SelectByWeight());
        }

        public override ushort GetOpCode()
        {
            return 7299;
        }
    }
}
