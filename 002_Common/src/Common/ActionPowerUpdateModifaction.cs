/*
 * Modification that copies ActionPower onto the target entity's MapCharacterComponent; when that
 * component is missing, it logs an error and changes nothing.
 */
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
            // Goes through the property setter, which ignores an equal value and otherwise marks
            // dirty and raises OnActionPowerUpdate.
            comp.ActionPower = ActionPower;
        }

        public override ushort GetOpCode()
        {
            return 52097;
        }
    }
}
