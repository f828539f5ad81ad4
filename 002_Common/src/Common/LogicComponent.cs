/*
 * Base component for map logic, plus a generic variant that exposes the config info cast to T.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// 地图逻辑（各类发生器）的基类
    /// </summary>
    [MessagePackObject]
    public class LogicComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return 19800;
        }
    }

    [MessagePackObject]
    public class LogicComponent<T> : LogicComponent where T : EcComponentInfo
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
