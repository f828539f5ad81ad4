using MessagePack;

namespace Common
{
    /// <summary>
    /// 关卡结果-入口激活：激活同一实体上的世界入口
    /// </summary>
    [MessagePackObject()]
    public class StageResultEntryActiveComponent : StageResultComponent
    {
        public override void Apply(EcEntity entity, int index)
        {
            var entry = GetComponent<WorldEntryComponent>();
            if (entry == null)
            {
                LogUtils.Error($"StageResultEntryActive without WorldEntryComponent, classId:{Entity.ClassId} id:{Entity.Id}");
                return;
            }
            entry.Active = true;
        }

        public override ushort GetOpCode()
        {
            return 18765;
        }
    }
}
