/*
 * Battle behaviour: the configuration holds one StageBehBattleInfo per configured index, each
 * naming the stage-table stage the fight uses, and StageBehBattleComponent is the EcComponent that
 * carries that configuration.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageBehBattleInfo : StageBehInfo
    {
        /// <summary>
        /// 战斗使用的关卡表关卡（怪物和游戏）
        /// </summary>
        public int StageId;
    }

    [Serializable]
    public class StageBehBattleComponentInfo : StageBehaviourComponentInfo
    {
        public List<StageBehBattleInfo> BattleInfoList = new List<StageBehBattleInfo>();

        public override StageBehInfo GetStageBehInfo(int index)
        {
            // An index below zero, or at or past the count, returns null instead of throwing; with
            // two entries, index 2 gives null.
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
