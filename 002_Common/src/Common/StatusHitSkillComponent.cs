/*
 * Status component configured to trigger a skill or a target status with a given rate, optionally
 * only on blocked or critical hits. It has no runtime logic of its own.
 */
using System;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class StatusHitSkillComponentInfo : EcComponentInfo
    {
        [Tooltip("触发概率")]
        public float Rate;
        [Tooltip("触发的技能id")]
        public int SkillId;
        [Tooltip("在目标身上触发的状态id")]
        public int TargetStatusId;
        [Tooltip("是否限定档格时才起效")]
        public bool Block;
        [Tooltip("是否限定暴击时才起效")]
        public bool Crit;
        /// <summary>
        /// UpdateSourceInfo defaults to true here, unlike StatusCountSkillComponentInfo, where it
        /// defaults to false.
        /// </summary>
        [Tooltip("是否在每次触发技能时更新sourceInfo（即时体现施法者的数值变更）")]
        public bool UpdateSourceInfo = true;
    }

    [MessagePackObject()]
    public class StatusHitSkillComponent : StatusBaseComponent<StatusHitSkillComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 35066;
        }
    }
}
