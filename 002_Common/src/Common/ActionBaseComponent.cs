/*
 * Base class for behaviour components on an action entity. Both lookups are lazy and cached:
 * Action is the sibling ActionComponent, and ApplyEntity is the entity whose id is Action.ApplyId.
 * The generic variant also exposes the config info cast to T.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// 行动实体上具体行为的基类，Action为同实体的ActionComponent，ApplyEntity为其作用的实体
    /// </summary>
    [MessagePackObject]
    public class ActionBaseComponent : EcComponent
    {
        private ActionComponent _Action;
        [IgnoreMember]
        [JsonIgnore]
        public ActionComponent Action
        {
            get
            {
                // Only a non-null result is cached; a null lookup is repeated on the next access.
                if (_Action == null)
                {
                    _Action = this.GetComponent<ActionComponent>();
                }
                return _Action;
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
                    // Resolved through Container by Action.ApplyId, so this needs an
                    // ActionComponent on the same entity.
                    _ApplyEntity = Container.GetEntity(Action.ApplyId);
                }
                return _ApplyEntity;
            }
        }

        public override ushort GetOpCode()
        {
            return 17342;
        }
    }

    [MessagePackObject]
    public class ActionBaseComponent<T> : ActionBaseComponent where T : EcComponentInfo
    {
        private T _TypedInfo;
        [IgnoreMember]
        [JsonIgnore]
        public T Info
        {
            get
            {
                if (_TypedInfo == null)
                {
                    // The as-cast gives null when _Info is some other type. That null is not kept,
                    // so the cast is retried on every access.
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
