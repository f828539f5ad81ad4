/*
 * Entry-activate result: no data of its own, so only its type and opcode set it apart.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 关卡结果-入口激活：激活同一实体上的世界入口
    /// </summary>
    [MessagePackObject()]
    public class StageResultEntryActiveComponent : StageResultComponent
    {
        public override ushort GetOpCode()
        {
            return 18765;
        }
    }
}
