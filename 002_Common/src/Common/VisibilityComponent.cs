/*
 * Base for entity visibility. Unlike the stage bases, the non-generic class is a component with
 * its own opcode. The generic class adds the usual cached, typed view of _Info.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// 实体可见性的基类
    /// </summary>
    [MessagePackObject]
    public class VisibilityComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return 57145;
        }
    }

    [MessagePackObject]
    public class VisibilityComponent<T> : VisibilityComponent where T : EcComponentInfo
    {
        private T _TypedInfo;
        /// <summary>
        /// Kept out of MessagePack and Json.NET output, since it only re-types _Info.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public T Info
        {
            get
            {
                // The cast result is cached once non-null. While _Info is not a T, Info returns
                // null and retries.
                if (_TypedInfo == null)
                {
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
