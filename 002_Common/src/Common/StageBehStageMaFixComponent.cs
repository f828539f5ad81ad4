/*
 * Fixed-position map stage behaviour. It reuses the stage info and its lookup by inheritance, and
 * the component carries its own keyed MonsterDataList of StageMonsterData groups.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageBehStageMaFixComponentInfo : StageBehStageComponentInfo
    {
    }

    /// <summary>
    /// 行为-关卡-地图 固定位置，怪物站在配置的固定位置上
    /// </summary>
    [MessagePackObject()]
    public class StageBehStageMaFixComponent : EcComponent<StageBehStageMaFixComponentInfo>, IStageBehStage
    {
        [Key(0)]
        public List<StageMonsterData> MonsterDataList = new List<StageMonsterData>();

        public override ushort GetOpCode()
        {
            return 55722;
        }
    }
}
