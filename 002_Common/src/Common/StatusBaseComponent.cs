/*
 * Base for status behaviour components. Awake caches the entity's StatusComponent in Status, and
 * the generic subclass adds a typed, cached view of the info.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [MessagePackObject()]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusBaseComponent<T> : StatusBaseComponent where T : EcComponentInfo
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

    [MessagePackObject()]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusBaseComponent : EcComponent
    {
        [IgnoreMember]
        [JsonIgnore]
        public StatusComponent Status;

        /// <summary>
        /// StatusDieComponent and StatusPropComponent read Status in Run, Start and End without
        /// checks, so Awake must have run first.
        /// </summary>
        public override void Awake()
        {
            Status = this.GetComponent<StatusComponent>();
        }

        public override ushort GetOpCode()
        {
            return 2261;
        }
    }
}
