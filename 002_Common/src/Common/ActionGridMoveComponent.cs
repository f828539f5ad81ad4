/*
 * Moves the entity an action applies to by setting its grid transform's Pos straight to the last
 * cell of Path. The move time is a fixed constant.
 */
using MessagePack;
using System.Collections.Generic;

namespace Common
{
    [MessagePackObject]
    public class ActionGridMoveComponent : ActionBaseComponent
    {
        [Key(0)]
        public List<Pos2d> Path;
        public void Init(List<Pos2d> path)
        {
            Path = path;
        }
        public override void Run()
        {

            if (ApplyEntity.GridTransform == null)
            {
                LogUtils.Error("move behaviour Transform not exist:" + Action.ApplyId + " entityClassId:" + ApplyEntity.ClassId);
                return;
            }
            // Intermediate cells are skipped; the Pos setter does the ground leave and enter and
            // raises the update event.
            ApplyEntity.GridTransform.Pos = Path[Path.Count - 1];
        }

        public float CalcMoveTime()
        {
            return Const.GameMoveTime;
        }

        public override ushort GetOpCode()
        {
            return 15400;
        }
    }
}
