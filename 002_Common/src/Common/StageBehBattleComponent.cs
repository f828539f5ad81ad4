using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageBehBattleInfo : StageBehInfo
    {
    }

    [Serializable]
    public class StageBehBattleComponentInfo : StageBehaviourComponentInfo
    {
        public List<StageBehBattleInfo> BattleInfoList = new List<StageBehBattleInfo>();

        public override StageBehInfo GetStageBehInfo(int index)
        {
            if (index < 0 || index >= BattleInfoList.Count)
                return null;
            return BattleInfoList[index];
        }
    }

    /// <summary>
    /// 行为-战斗
    /// </summary>
    [MessagePackObject()]
    public class StageBehBattleComponent : EcComponent<StageBehBattleComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 54838;
        }
    }
}
