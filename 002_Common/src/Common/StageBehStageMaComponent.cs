/*
 * Map stage behaviour. The info inherits StageInfoList and its bounds-checked lookup from
 * StageBehStageComponentInfo. The component adds MonsterDataList, a list of StageMonsterData
 * groups, each holding a GameMonsterInfo list.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    /// <summary>
    /// 一组怪物的布阵数据
    /// </summary>
    [MessagePackObject()]
    public class StageMonsterData
    {
        [Key(0)]
        public List<GameMonsterInfo> Monsters = new List<GameMonsterInfo>();
    }

    [Serializable]
    public class StageBehStageMaComponentInfo : StageBehStageComponentInfo
    {
    }

    /// <summary>
    /// 行为-关卡-地图，怪物布阵由服务器生成，与StageInfoList一一对应
    /// </summary>
    [MessagePackObject()]
    public class StageBehStageMaComponent : EcComponent<StageBehStageMaComponentInfo>, IStageBehStage
    {
        /// <summary>
        /// A component field under Key(0), so MessagePack writes it with the component, apart from
        /// the Info configuration.
        /// </summary>
        [Key(0)]
        public List<StageMonsterData> MonsterDataList = new List<StageMonsterData>();

        public override ushort GetOpCode()
        {
            return 54916;
        }
    }
}
