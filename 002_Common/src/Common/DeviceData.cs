/*
 * Device description packed as a MessagePack payload with opcode 52002. Every string member except
 * DeviceId starts as an empty string, so only DeviceId is null on a fresh instance; the int
 * members default to 0.
 */
using GodNetClient.NetCore;
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    public class DeviceData : MySerializable
    {
        [Key(0)]
        public string DeviceId;

        [Key(1)]
        public string Channel = "";

        [Key(2)]
        public string DeviceModel = "";

        [Key(3)]
        public string DeviceType = "";

        [Key(4)]
        public string OperatingSystem = "";

        [Key(5)]
        public string ProcessorType = "";

        [Key(6)]
        public int ProcessorCount;

        [Key(7)]
        public int MemorySize;

        [Key(8)]
        public string GraphicsDeviceName = "";

        [Key(9)]
        public int GraphicsMemorySize;

        [Key(10)]
        public int GraphicsShaderLevel;

        public override ushort GetOpCode() => 52002;
    }
}
