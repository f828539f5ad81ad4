/*
 * Status component configured with a layer count, a skill id to trigger, and whether the source
 * snapshot is refreshed each time. It has no runtime logic of its own.
 */
using System;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class StatusCountSkillComponentInfo : EcComponentInfo
    {
        [Tooltip("累计几层状态后触发")]
        public int Count;
        [Tooltip("触发的技能id")]
        public int SkillId;
        [Tooltip("是否在每次触发技能时更新sourceInfo（即时体现施法者的数值变更）")]
        public bool UpdateSourceInfo;
    }

    [MessagePackObject()]
    public class StatusCountSkillComponent : StatusBaseComponent<StatusCountSkillComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 43828;
        }
    }
}
