using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Takes off the equipment at EquipPos.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(42177)]
    public class PlayerTakeOffEquipRequest : MySerializable
    {
        [Key(0)]
        public EquipPos EquipPos;

        public override ushort GetOpCode() => 42177;
    }
}
