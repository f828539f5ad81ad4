/*
 * Base for stage conditions. The non-generic class has a Check that always passes, and the generic
 * class adds a typed, cached view of the component's _Info for subclasses such as
 * StageConLevelComponent.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// 关卡条件组件的基类，WorldStageComponent.CheckCondition按子状态的条件逐个调用Check
    /// </summary>
    [MessagePackObject()]
    [NoOpcode]
    public class StageConditionComponent : EcComponent
    {
        /// <summary>
        /// entity为要进入关卡的实体，index为条件配置的序号；没有条件时通过
        /// </summary>
        public virtual bool Check(EcEntity entity, int index)
        {
            return true;
        }
    }

    [MessagePackObject()]
    public class StageConditionComponent<T> : StageConditionComponent where T : EcComponentInfo
    {
        private T _TypedInfo;
        /// <summary>
        /// This is only a typed view of _Info, so it is kept out of MessagePack and Json.NET
        /// output.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public T Info
        {
            get
            {
                // The first non-null cast is cached. While _Info is not a T, Info stays null and
                // the cast is retried on every read.
                if (_TypedInfo == null)
                {
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
