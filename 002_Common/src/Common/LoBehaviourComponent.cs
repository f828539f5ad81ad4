/*
 * Base for Lo behaviour components. The generic subclass exposes the component's info as T through
 * a cached cast, which is retried while it yields null.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [MessagePackObject()]
    public class LoBehaviourComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return 25653;
        }
    }

    [MessagePackObject()]
    public class LoBehaviourComponent<T> : LoBehaviourComponent where T : EcComponentInfo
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
