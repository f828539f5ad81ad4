/*
 * Modification that writes a new State into the entity's WorldStageComponent. It logs an error and
 * changes nothing when that component is absent.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 关卡状态更新，作用于带WorldStageComponent的关卡实体
    /// </summary>
    [MessagePackObject]
    public class StageStateUpdateModifaction : EcModifaction
    {
        [Key(1)]
        public int State;

        protected override void RunImpl(EcEntity entity)
        {
            var comp = entity.GetComponent<WorldStageComponent>();
            if (comp == null)
            {
                // The entity's ClassId goes into the log so the entity lacking the component can
                // be found.
                LogUtils.Error($"StageStateUpdateModifaction entity without WorldStageComponent, classId:{entity.ClassId}");
                return;
            }
            // The value is stored as is, with no check against the length of StateInfos.
            comp.State = State;
        }

        public override ushort GetOpCode()
        {
            return 30648;
        }
    }
}
