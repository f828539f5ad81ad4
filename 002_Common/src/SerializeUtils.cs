/*
 * Wraps the shared NetMessageRegister to turn MySerializable messages into standalone byte arrays
 * and back, always passing 0 as the first argument.
 */
using System;
using GodNetClient;
using Common;

public class SerializeUtils
{
    public static ushort GetSerializeType(MySerializable obj)
    {
        if (obj == null)
        {
            return 0;
        }
        // A type of 0 is logged as undefined but is still returned.
        if ((ushort)obj.GetSerializeType() == 0)
        {
            LogUtils.Error(string.Format("序列化对象类型{0}未定义", obj.GetType()));
        }
        return (ushort) obj.GetSerializeType();
    }

     public static byte[] SerializeSafe(MySerializable obj)
     {
         ArraySegment<byte> seg = NetMessageRegister.Instance.Serialize(0, obj);
         // Copying into an array of exactly seg.Count bytes detaches the result from the segment's
         // underlying buffer.
         byte[] buffer = new byte[seg.Count];
         Array.Copy(seg.Array, seg.Offset, buffer, 0, buffer.Length);
         return buffer;
     }
     
     public static MySerializable DeserializeSafe(byte[] buffer)
     {
         ArraySegment<byte> seg = new ArraySegment<byte>(buffer);
         return NetMessageRegister.Instance.Deserialize(0, seg) as MySerializable;
     }
}
