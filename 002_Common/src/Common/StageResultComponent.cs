/*
 * Base for stage results. The non-generic class has no members of its own, and the generic class
 * gives subclasses _Info cast to their own info type, cached after the first successful cast.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// 关卡结果组件的基类，只携带配置，结果由服务器执行，变化经Modifaction同步给客户端
    /// </summary>
    [MessagePackObject()]
    [NoOpcode]
    public class StageResultComponent : EcComponent
    {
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
                // Stays null and retries the cast on every read while _Info is not a T.
                if (_TypedInfo == null)
                {
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
