/*
 * Base message type with opcode 100; GetSerializeType casts whatever GetOpCode returns, including
 * overrides, to SerializeType.
 */
using GFrameCore;
using MessagePack;
using Common;

/**
 * 网络包体基础类名，解决与 GodNet 库同名类 Serializable
 */
[ExplicitOpcode(100)]
[MessagePackObject()]
public class MySerializable : GSerializable
{
    public virtual SerializeType GetSerializeType()
    {
        return (SerializeType)GetOpCode();
    }
    
    public override ushort GetOpCode()
    {
        return 100;
    }
}
