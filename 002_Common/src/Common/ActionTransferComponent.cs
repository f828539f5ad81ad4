/*
 * Transfer behaviour that moves the target entity's grid position straight to Pos, with no path in
 * between.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 传送：作用实体直接到达Pos
    /// </summary>
    [MessagePackObject]
    public class ActionTransferComponent : ActionBaseComponent
    {
        [Key(0)]
        public Pos2d Pos;

        public override void Run()
        {
            // Without a GridTransform, the error is logged and the entity stays where it is.
            if (ApplyEntity.GridTransform == null)
            {
                LogUtils.Error("transfer behaviour GridTransform not exist:" + Action.ApplyId + " entityClassId:" + ApplyEntity.ClassId);
                return;
            }
            ApplyEntity.GridTransform.Pos = Pos;
        }

        public override ushort GetOpCode()
        {
            return 57140;
        }
    }
}
