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
        public override void Apply(EcEntity entity, int index)
        {
            if (index < 0 || index >= Info.ActionPowerList.Count)
                return;
            var character = entity.GetComponent<MapCharacterComponent>();
            ActionPowerUpdateModifaction.Run(entity, character.ActionPower + Info.ActionPowerList[index]);
        }

        public override ushort GetOpCode()
        {
            return 22677;
        }
    }
}
