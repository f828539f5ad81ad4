using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Equipment level up: the materials removed, the new level and experience.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(6401)]
    public class PlayerEquipLevelUpResponse : MySerializable
    {
        [Key(0)]
        public PlayerRemoveItemsResponse RemoveItems;

        [Key(1)]
        public int Level;

        [Key(2)]
        public int Exp;

        public override ushort GetOpCode() => 6401;
    }
}
