using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Puts the skill item at Index into Slot of the SkillKind slots. Key order as PlayerEquipSkillRequestFormatter.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(5557)]
    public class PlayerEquipSkillRequest : MySerializable
    {
        [Key(0)]
        public ItemType SkillKind;

        [Key(1)]
        public int Slot;

        [Key(2)]
        public int Index;

        public override ushort GetOpCode() => 5557;
    }
}
