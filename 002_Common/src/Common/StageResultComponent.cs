using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// 关卡结果组件的基类。关卡子状态的行为完成后，由运行关卡的一方对该状态的结果逐个调用Apply；
    /// 只改动容器内的数据（关卡状态、实体、角色数值），经Modifaction执行以便同步给客户端。
    /// 作用于玩家本身或要新建实体的结果（奖励、动态奖励、激活世界地图、换地图、不需要体力、生成单体、
    /// 其他关卡的状态更新）只携带配置，由服务器处理。
    /// </summary>
    [MessagePackObject()]
    [NoOpcode]
    public class StageResultComponent : EcComponent
    {
        /// <summary>
        /// entity为触发关卡的实体（玩家的地图角色），index为结果配置的序号
        /// </summary>
        public virtual void Apply(EcEntity entity, int index)
        {
        }
    }

    [MessagePackObject()]
    public class StageResultComponent<T> : StageResultComponent where T : EcComponentInfo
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
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
