using MessagePack;

namespace Common
{
    /// <summary>
    /// 大世界角色体力更新
    /// </summary>
    [MessagePackObject]
    public class ActionPowerUpdateModifaction : EcModifaction
    {
        [Key(1)]
        public int ActionPower;

        protected override void RunImpl(EcEntity entity)
        {
            var comp = entity.GetComponent<MapCharacterComponent>();
            if (comp == null)
            {
                LogUtils.Error($"ActionPowerUpdateModifaction entity without MapCharacterComponent, classId:{entity.ClassId}");
                return;
            }
            comp.ActionPower = ActionPower;
        }

        public static void Run(EcEntity entity, int actionPower)
        {
            var mf = new ActionPowerUpdateModifaction();
            mf.EntityId = entity.Id;
            mf.ActionPower = actionPower;
            entity.Container.RunModifaction(mf);
        }

        public override ushort GetOpCode()
        {
            return 52097;
        }
    }
}
