using GFrameCore;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Removal data: the error code that made the server undo an action.
    /// </summary>
    [MessagePackObject(false)]
    [ExplicitOpcode(28579)]
    public class RemoveDataErrorCode : MySerializable
    {
        [Key(0)]
        public int ErrCode;

        public override ushort GetOpCode() => 28579;
    }
}
