/*
 * Level condition. The configuration lists minimum levels by condition index, and Check compares
 * the entity's LevelComponent against the entry at that index.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageConLevelInfo
    {
        /// <summary>
        /// 进入关卡需要的最低等级
        /// </summary>
        public float Level;
    }

    [Serializable]
    public class StageConLevelComponentInfo : EcComponentInfo
    {
        public List<StageConLevelInfo> LevelInfoList = new List<StageConLevelInfo>();
    }

    /// <summary>
    /// 条件-等级：实体的等级不低于配置等级时通过
    /// </summary>
    [MessagePackObject()]
    public class StageConLevelComponent : StageConditionComponent<StageConLevelComponentInfo>
    {
        public override bool Check(EcEntity entity, int index)
        {
            // Unlike the base Check, which passes, an index outside LevelInfoList fails. Info must
            // resolve to a StageConLevelComponentInfo, or reading LevelInfoList throws.
            if (index < 0 || index >= Info.LevelInfoList.Count)
                return false;

            var level = entity.GetComponent<LevelComponent>();
            // An entity with no LevelComponent fails too.
            if (level == null)
                return false;

            // The comparison is inclusive: with 10 configured, level 10 passes and level 9 fails.
            return level.Level >= Info.LevelInfoList[index].Level;
        }

        public override ushort GetOpCode()
        {
            return 26893;
        }
    }
}
