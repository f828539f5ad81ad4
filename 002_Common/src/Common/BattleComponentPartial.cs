/*
 * Holds a combat entity's serialized hit points, mana, faction and spawn health fraction, and
 * passes battle events on to subscribers. Awake sets Hp and Mp from the PropComponent's MaxHp and
 * MaxMp values, scaling Hp by InitialHpPercent. Start registers the component with the
 * GameComponent on the container's root entity, and End removes it again. Every Fire method, like
 * the Hp and Mp setters, raises its event inside a try block. Any exception from a handler is
 * logged with the entity's id and class id, so a failing listener does not stop the caller.
 */
using MessagePack;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;

namespace Common
{
    [MessagePackObject]
    [Require(typeof(PropComponent))]
    public partial class BattleComponent : EcComponent
    {
        /// <summary>
        /// Stays at -1 until Awake assigns it from MaxHp.
        /// </summary>
        private int _Hp = -1;
        private int _Mp;
        private int _Faction;
        /// <summary>
        /// Fraction of MaxHp that Awake applies to Hp, where 1 means full health; for example,
        /// MaxHp 200 with 0.5 gives Hp 100.
        /// </summary>
        private float _InitialHpPercent = 1f;

        /// <summary>
        /// The Key numbers fix each member's MessagePack position, so changing them breaks reading
        /// data that is already serialized.
        /// </summary>
        [Key(0)]
        public int Hp
        {
            get => _Hp;
            // Every assignment marks the component dirty and raises OnHpUpdate, even when the
            // value is unchanged.
            set {
                _Hp = value;
                Dirty();

                try {
                    OnHpUpdate?.Invoke(this, _Hp);
                } catch (Exception e) {
                    LogUtils.Exception(e, string.Format("OnHpUpdate excepiton, classId:{0} id:{1}", Entity.ClassId, Entity.Id));
                }
            }
        }
        [Key(1)]
        public int Mp
        {
            get => _Mp;
            // Behaves like the Hp setter: it marks the component dirty, then notifies OnMpUpdate
            // and logs any handler failure.
            set {
                _Mp = value;
                Dirty();

                try {
                    OnMpUpdate?.Invoke(this, _Mp);
                } catch (Exception e) {
                    LogUtils.Exception(e, string.Format("OnMpUpdate excepiton, classId:{0} id:{1}", Entity.ClassId, Entity.Id));
                }
            }
        }
        [Key(2)]
        public int Faction
        {
            get => _Faction;
            set { _Faction = value; Dirty(); }
        }
        /// <summary>
        /// 生成时的初始血量
        /// </summary>
        [Key(3)]
        public float InitialHpPercent
        {
            get => _InitialHpPercent;
            set { _InitialHpPercent = value; Dirty(); }
        }

        /// <summary>
        /// Looked up lazily on first access and cached; the lookup repeats on later reads while
        /// GetComponent keeps returning null.
        /// </summary>
        private PropComponent _PropComponent;
        [IgnoreMember]
        [JsonIgnore]
        public PropComponent PropComponent
        {
            get
            {
                if (_PropComponent == null)
                {
                    _PropComponent = GetComponent<PropComponent>();
                }
                return _PropComponent;
            }
        }

        /// <summary>
        /// Uses the same lazy cache as PropComponent, here for the action agent.
        /// </summary>
        private ActionAgentComponent _ActionAgent;
        [IgnoreMember]
        [JsonIgnore]
        public ActionAgentComponent ActionAgent
        {
            get
            {
                if (_ActionAgent == null)
                {
                    _ActionAgent = GetComponent<ActionAgentComponent>();
                }
                return _ActionAgent;
            }
        }

        /// <summary>
        /// Uses the same lazy cache, here for the skill agent.
        /// </summary>
        private SkillAgentComponent _SkillAgent;
        [IgnoreMember]
        [JsonIgnore]
        public SkillAgentComponent SkillAgent
        {
            get
            {
                if (_SkillAgent == null)
                {
                    _SkillAgent = GetComponent<SkillAgentComponent>();
                }
                return _SkillAgent;
            }
        }

        /// <summary>
        /// The Damage and Die callbacks carry a source id, while the Hit and Kill callbacks carry a
        /// target id.
        /// </summary>
        public delegate void DamageDel(int damageId, int sourceId, int hp, bool block, bool crit, Pos2d pos);
        public delegate void HitDel(int damageId, int targetId, int hp, bool block, bool crit, Pos2d pos);
        public delegate void KillDel(int dieId, int targetId);
        public delegate void DieDel(int dieId, int sourceId);
        public delegate void StatusDel(int statusId, int sourceId, ActionType actionType);
        public delegate void InvokeStatusDel(int statusId, int targetId, ActionType actionType);
        public delegate void HpUpdateDel(BattleComponent comp, int hp);
        public delegate void MpUpdateDel(BattleComponent comp, int mp);

        public event HitDel OnHit;
        public event DamageDel OnDamage;
        public event KillDel OnKill;
        public event DieDel OnDie;
        public event StatusDel OnStatusStart;
        public event InvokeStatusDel OnInvokeStatus;
        public event HpUpdateDel OnHpUpdate;
        public event MpUpdateDel OnMpUpdate;

        /// <summary>
        /// The cast truncates toward zero; for example, MaxHp 155 with InitialHpPercent 0.5 gives
        /// 77.5, so Hp becomes 77.
        /// </summary>
        public override void Awake()
        {
            Hp = (int)(PropComponent.GetProp(PropType.MaxHp) * InitialHpPercent);
            Mp = (int)PropComponent.GetProp(PropType.MaxMp);
        }

        public override void Start()
        {
            // Start and End pair AddBattle with RemoveBattle on the root entity's GameComponent.
            Container.RootEntity.GetComponent<GameComponent>().AddBattle(this);
        }

        public override void End(MySerializable userData)
        {
            Container.RootEntity.GetComponent<GameComponent>().RemoveBattle(this);
        }

        /// <summary>
        /// Does nothing when no handler is subscribed; a handler's exception is caught and logged
        /// with the target id.
        /// </summary>
        public void FireHit(int damageId, int targetId, int hp, bool block, bool crit, Pos2d pos)
        {
            try {
                OnHit?.Invoke(damageId, targetId, hp, block, crit, pos);
            } catch (Exception e) {
                LogUtils.Exception(e, string.Format("OnHit exception characterId:{0} classId:{1} targetId:{2}", Entity.Id, Entity.ClassId, targetId));
            }
        }

        public void FireDamage(int damageId, int sourceId, int hp, bool block, bool crit, Pos2d pos)
        {
            try {
                OnDamage?.Invoke(damageId, sourceId, hp, block, crit, pos);
            } catch (Exception e) {
                LogUtils.Exception(e, string.Format("OnDamage exception characterId:{0} classId:{1} sourceId:{2}", Entity.Id, Entity.ClassId, sourceId));
            }
        }

        public void FireKill(int dieId, int targetId)
        {
            try {
                OnKill?.Invoke(dieId, targetId);
            } catch (Exception e) {
                LogUtils.Exception(e, string.Format("OnKill exception characterId:{0} classId:{1} targetId:{2}", Entity.Id, Entity.ClassId, targetId));
            }
        }

        public void FireDie(int dieId, int sourceId)
        {
            try {
                OnDie?.Invoke(dieId, sourceId);
            } catch (Exception e) {
                LogUtils.Exception(e, string.Format("OnDie exception characterId:{0} classId:{1} sourceId:{2}", Entity.Id, Entity.ClassId, sourceId));
            }
        }

        public void FireStatusStart(int statusId, int sourceId, ActionType actionType)
        {
            try {
                OnStatusStart?.Invoke(statusId, sourceId, actionType);
            } catch (Exception e) {
                LogUtils.Exception(e, string.Format("OnStatusStart exception characterId:{0} classId:{1} statusId:{2} sourceId:{3} actionType:{4}", Entity.Id, Entity.ClassId, statusId, sourceId, actionType));
            }
        }

        public void FireInvokeStatus(int statusId, int targetId, ActionType actionType)
        {
            try {
                OnInvokeStatus?.Invoke(statusId, targetId, actionType);
            } catch (Exception e) {
                LogUtils.Exception(e, string.Format("OnStatusStart exception characterId:{0} classId:{1} statusId:{2} targetId:{3} actionType:{4}", Entity.Id, Entity.ClassId, statusId, targetId, actionType));
            }
        }

        /// <summary>
        /// Each component and modifaction type in these files returns a different constant here.
        /// </summary>
        public override ushort GetOpCode()
        {
            return 5977;
        }
    }
}
