using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// A game starts: its entities, its container and the player's faction.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(4000)]
    public class GameStartMsg : MySerializable
    {
        [Key(0)]
        public List<EcEntity> EntityList;

        [Key(1)]
        public EcContainer Container;

        [Key(2)]
        public int Faction;

        public override ushort GetOpCode() => 4000;
    }
}
