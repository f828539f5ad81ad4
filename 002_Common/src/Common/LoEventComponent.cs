/*
 * Base for Lo event components. Its only serialized state is whether the event has fired, and the
 * generic subclass exposes the info as T through a cached cast.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [MessagePackObject()]
    public class LoEventComponent : EcComponent
    {
        private bool _Fired;
        [Key(0)]
        public bool Fired
        {
            get
            {
                return _Fired;
            }
            // Every assignment calls Dirty, even when the value does not change.
            set
            {
                _Fired = value;
                Dirty();
            }
        }


        public override ushort GetOpCode()
        {
            return 15451;
        }
    }

    [MessagePackObject()]
    public class LoEventComponent<T> : LoEventComponent where T : EcComponentInfo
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
