using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Skill level up: the materials removed and the new level.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(20901)]
    public class PlayerSkillLevelUpResponse : MySerializable
    {
        [Key(0)]
        public PlayerRemoveItemsResponse RemoveItems;

        [Key(1)]
        public int Level;

        public override ushort GetOpCode() => 20901;
    }
}
