/*
 * Destroy result: it carries no data of its own, so only its type and opcode set it apart.
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 关卡结果-摧毁：关卡实体从容器中移除
    /// </summary>
    [MessagePackObject()]
    public class StageResultDestroyComponent : StageResultComponent
    {
        public override ushort GetOpCode()
        {
            return 1884;
        }
    }
}
