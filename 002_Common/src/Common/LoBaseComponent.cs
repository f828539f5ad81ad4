/*
 * Common base for Lo components. The non-generic class lazily finds the entity's LoEntityComponent
 * through GetComponent. The generic class adds a typed, cached view of the component's info.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [MessagePackObject()]
    [NoOpcode]
    public class LoBaseComponent : EcComponent
    {
        private LoEntityComponent _LoEntity;
        [IgnoreMember]
        [JsonIgnore]
        public LoEntityComponent LoEntity
        {
            get
            {
                if (_LoEntity == null)
                {
                    _LoEntity = this.GetComponent<LoEntityComponent>();
                }
                return _LoEntity;
            }
        }        
    }

    [MessagePackObject()]
    public class LoBaseComponent<T> : LoBaseComponent where T : EcComponentInfo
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
                    // The `as` cast yields null when the info is not a T. The getter then retries
                    // on every access.
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
