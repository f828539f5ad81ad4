/*
 * Carries the serialized explore-move path. When run, it puts the target entity straight onto the
 * last cell of the path.
 */
using MessagePack;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 大世界探索移动：服务器按Path逐格移动作用实体，客户端据此播放移动
    /// </summary>
    [MessagePackObject]
    public class ActionExploreMoveComponent : ActionBaseComponent
    {
        [Key(0)]
        public List<Pos2d> Path;

        /// <summary>
        /// 走完的路径已由服务器算好，作用实体到达终点
        /// </summary>
        public override void Run()
        {
            // Needs a non-null, non-empty Path and a target entity that has a GridTransform; the
            // cells before the last one are not visited here.
            ApplyEntity.GridTransform.Pos = Path[Path.Count - 1];
        }

        public override ushort GetOpCode()
        {
            return 36211;
        }
    }
}
