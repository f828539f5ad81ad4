using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Levels up the skill SkillId.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(40365)]
    public class PlayerSkillLevelUpRequest : MySerializable
    {
        [Key(0)]
        public int SkillId;

        public override ushort GetOpCode() => 40365;
    }
}
