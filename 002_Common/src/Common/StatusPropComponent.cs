/*
 * Property status. Start computes the property bonus from the status source's skill level and
 * rank, then registers it with the applied entity's PropComponent under this entity's id. End
 * removes that same entry.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class StatusPropComponentInfo : EcComponentInfo
    {
        public SkillPropCfg PropCfg = new SkillPropCfg();
    }

    [MessagePackObject()]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusPropComponent : StatusBaseComponent<StatusPropComponentInfo>
    {
        [IgnoreMember]
        [JsonIgnore]
        public Dictionary<PropType, int> Props;

        private PropComponent PropComp;

        public override void Start()
        {
            // With no applied entity or no PropComponent, nothing is registered, and End then
            // finds PropComp null and does nothing.
            if (Status.ApplyEntity == null) return;
            UpdateProps();
            PropComp = Status.ApplyEntity.GetComponent<PropComponent>();
            if (PropComp == null) return;
            PropComp.AddStatusProps(Entity.Id, Props);
        }

        public override void End(MySerializable userData)
        {
            if (PropComp == null) return;
            PropComp.RemoveStatusProps(Entity.Id);
        }

        private void UpdateProps()
        {
            // Uses the source's GetSkillLevel result and its ParamSkill rank, so ParamSkill must
            // be set.
            Props = BattleFormula.CalcSkillProps(Info.PropCfg, Status.SourceInfo.GetSkillLevel(), Status.SourceInfo.ParamSkill.Rank);
        }

        public override ushort GetOpCode()
        {
          return 29615;
        }
    }
}
