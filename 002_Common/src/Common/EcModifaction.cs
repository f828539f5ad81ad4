/*
 * Base for modifications aimed at one entity by id. Run looks up the target in the container and
 * passes it to RunImpl; if the entity is gone, it logs and does nothing.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// 根据不同的类型分发给不同的处理器，进行表现，这类是可预测的表现
    /// </summary>
    [NoOpcode]
    [MessagePackObject]
    public class EcModifaction : MySerializable
    {
        [Key(0)]
        public int EntityId;

        public void Run(EcContainer container)
        {
            //作用对象销毁
            var target = container.GetEntity(EntityId);
            if (target == null)
            {
                LogUtils.Error(string.Format("EcModifaction target entity not exist, id:{0} type:{1}", EntityId, GetType().ToString()));
                return;
            }
            RunImpl(target);
        }

        protected virtual void RunImpl(EcEntity entity)
        {
        }
    }
}
