/*
 * Core status component. It records the status source and parent id and resolves the entity the
 * status is applied to through its ActionComponent's ApplyId. On Run it raises status events and
 * notes the round the status started in. The lookups chain: RoundComp depends on ApplyEntity,
 * which depends on ActionComp, and each is cached after its first non-null result.
 */
using System;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class StatusComponentInfo : EcComponentInfo
    {
        public int DurationRound;
    }

    [MessagePackObject()]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusComponent : EcComponent<StatusComponentInfo>
    {
        [Key(0)]
        public SourceInfo SourceInfo;
        [Key(1)]
        public int ParentId;
        private int StartRound;

        private RoundComponent _RoundComp;
        [IgnoreMember]
        [JsonIgnore]
        public RoundComponent RoundComp
        {
            get
            {
                if (_RoundComp == null)
                {
                    _RoundComp = ApplyEntity.GetComponent<RoundComponent>();
                }
                return _RoundComp;
            }
        }

        private ActionComponent _ActionComp;
        [IgnoreMember]
        [JsonIgnore]
        public ActionComponent ActionComp
        {
            get
            {
                if (_ActionComp == null)
                {
                    _ActionComp = this.GetComponent<ActionComponent>();
                }
                return _ActionComp;
            }
        }

        private EcEntity _ApplyEntity;
        [IgnoreMember]
        [JsonIgnore]
        public EcEntity ApplyEntity
        {
            get
            {
                if (_ApplyEntity == null)
                {
                    _ApplyEntity = Container.GetEntity(ActionComp.ApplyId);
                }
                return _ApplyEntity;
            }
        }

        /// <summary>
        /// The applied entity must exist and have a BattleComponent. The source is optional, and
        /// only its event is skipped when it no longer exists. A negative DurationRound, such as
        /// -1, returns before StartRound is recorded.
        /// </summary>
        public override void Run()
        {
            ApplyEntity.GetComponent<BattleComponent>().FireStatusStart(Entity.Id, SourceInfo.Id, ActionComp.ActionType);
            EcEntity soEnt = Container.GetEntity(SourceInfo.Id);
            if (soEnt != null)
            {
                soEnt.GetComponent<BattleComponent>().FireInvokeStatus(Entity.Id, ActionComp.ApplyId, ActionComp.ActionType);
            }
            if (Info.DurationRound < 0)
                return;
            StartRound = RoundComp.Round;
        }

        public override ushort GetOpCode()
        {
            return 27050;
        }
    }
}
