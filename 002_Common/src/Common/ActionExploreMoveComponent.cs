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

        public override ushort GetOpCode()
        {
            return 36211;
        }
    }
}
