/*
 * Single-spawn result: no data of its own, so only its type and opcode set it apart.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 关卡结果-生成单体，没有自己的配置，由服务器处理
    /// </summary>
    [MessagePackObject()]
    public class StageResultSpawnSingleComponent : StageResultComponent
    {
        public override ushort GetOpCode()
        {
            return 46120;
        }
    }
}
