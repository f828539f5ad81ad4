using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Takes the skill out of Slot of the SkillKind slots.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(2821)]
    public class PlayerTakeOffSkillRequest : MySerializable
    {
        [Key(0)]
        public ItemType SkillKind;

        [Key(1)]
        public int Slot;

        public override ushort GetOpCode() => 2821;
    }
}
