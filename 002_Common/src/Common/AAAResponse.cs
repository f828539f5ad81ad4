/*
 * Login request and response payloads for MessagePack; with false passed to MessagePackObject,
 * members are packed by their integer Key, and GetOpCode returns a fixed identifier for each
 * class.
 */
using System;
using GodNetClient.NetCore;
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    public class AAALoginRequest : RequestData
    {
        /// <summary>
        /// Key indexes set each field's slot in the packed array, so renumbering one changes the
        /// wire layout.
        /// </summary>
        [Key(0)]
        public string AccountType;

        [Key(1)]
        public string Version;

        [Key(2)]
        public AuthInfo AuthInfo;

        [Key(3)]
        public DeviceData DeviceData;

        public override ushort GetOpCode() => 26414;
    }

    [MessagePackObject(false)]
    public class AAALoginResponse : ResponseData
    {
        [Key(0)]
        public string Ip;

        [Key(1)]
        public int Port;

        [Key(2)]
        public int Handle;

        [Key(3)]
        public long PlayerId;

        [Key(4)]
        public int Cookie;

        [Key(5)]
        public bool IsNewAccount;

        public override ushort GetOpCode() => 25950;
    }
}
