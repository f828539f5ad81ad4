/*
 * Modification that copies HpPercent onto the target entity's MapCharacterComponent; when that
 * component is missing, it logs an error and changes nothing.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 大世界角色血量百分比更新
    /// </summary>
    [MessagePackObject]
    public class ExploreHpUpdateModifaction : EcModifaction
    {
        [Key(1)]
        public float HpPercent;

        protected override void RunImpl(EcEntity entity)
        {
            var comp = entity.GetComponent<MapCharacterComponent>();
            if (comp == null)
            {
                LogUtils.Error($"ExploreHpUpdateModifaction entity without MapCharacterComponent, classId:{entity.ClassId}");
                return;
            }
            // Goes through the property setter, which ignores an equal value and otherwise marks
            // dirty and raises OnHpUpdate.
            comp.HpPercent = HpPercent;
        }

        public override ushort GetOpCode()
        {
            return 56114;
        }
    }
}
