using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Wears the equipment item at Index on EquipPos.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(13528)]
    public class PlayerWearEquipRequest : MySerializable
    {
        [Key(0)]
        public EquipPos EquipPos;

        [Key(1)]
        public int Index;

        public override ushort GetOpCode() => 13528;
    }
}
