/*
 * Dynamic award result with no Info class: the chosen ItemId is a field of the component itself,
 * serialized under Key(0).
 */
using MessagePack;

namespace Common
{
    /// <summary>
    /// 关卡结果-动态奖励，奖励的道具由服务器生成时决定，碰触后发给玩家
    /// </summary>
    [MessagePackObject()]
    public class StageResultAwardDynComponent : StageResultComponent
    {
        [Key(0)]
        public int ItemId;

        public override ushort GetOpCode()
        {
            return 5663;
        }
    }
}
