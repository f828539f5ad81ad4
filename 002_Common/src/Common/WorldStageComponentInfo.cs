/*
 * Stage configuration: per-state sub-state data, selected by the stage's State, plus interactive
 * cells stored as offsets. Example: a stage at (5,5) with offset (1,0) gives cell (6,5) through
 * Pos2d addition.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    [Serializable]
    public class WorldStageComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// 各状态的子状态（行为和条件），WorldStageComponent.State为下标
        /// </summary>
        public List<StageStateInfo> StateInfos = new List<StageStateInfo>();
        /// <summary>
        /// 可交互的格子，相对舞台位置
        /// </summary>
        public List<Pos2d> InteractiveRange = new List<Pos2d>();
    }
}
