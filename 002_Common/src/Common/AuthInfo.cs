/*
 * Login credential payloads; FastLoginAuthInfo inherits the Account field and changes only the
 * opcode that GetOpCode returns.
 */
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    public class AuthInfo : MySerializable
    {
        [Key(0)]
        public string Account;

        public override ushort GetOpCode() => 54315;
    }

    [MessagePackObject(false)]
    public class FastLoginAuthInfo : AuthInfo
    {
        public override ushort GetOpCode() => 2847;
    }
}
