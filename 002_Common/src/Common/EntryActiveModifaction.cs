/*
 * Modification that sets Active to true on the target entity's WorldEntryComponent; when that
 * component is missing, it logs an error and changes nothing.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 激活入口
    /// </summary>
    [MessagePackObject]
    public class EntryActiveModifaction : EcModifaction
    {
        protected override void RunImpl(EcEntity entity)
        {
            var comp = entity.GetComponent<WorldEntryComponent>();
            if (comp == null)
            {
                LogUtils.Error($"EntryActiveModifaction entity without WorldEntryComponent, classId:{entity.ClassId}");
                return;
            }
            // Only ever sets true; this modification never clears the flag.
            comp.Active = true;
        }

        public override ushort GetOpCode()
        {
            return 55486;
        }
    }
}
