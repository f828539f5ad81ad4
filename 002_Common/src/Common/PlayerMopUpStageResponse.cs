using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Mop-up: the items removed, one award per run and the runs per stage. Key order as its formatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(21321)]
    public class PlayerMopUpStageResponse : MySerializable
    {
        [Key(0)]
        public PlayerRemoveItemsResponse RemoveItemRep;

        [Key(1)]
        public List<PlayerAwardMsg> AwardList;

        [Key(2)]
        public Dictionary<int, int> StageCountDict;

        public override ushort GetOpCode() => 21321;
    }
}
