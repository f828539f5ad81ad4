using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// GM: the entity EntityId casts its skill SkillIndex at the cell TargetPos.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(30982)]
    public class PlayerDebugApplySkillRequest : MySerializable
    {
        [Key(0)]
        public int EntityId;
        [Key(1)]
        public int SkillIndex;
        [Key(2)]
        public Pos2d TargetPos;

        public override ushort GetOpCode() => 30982;
    }
}
