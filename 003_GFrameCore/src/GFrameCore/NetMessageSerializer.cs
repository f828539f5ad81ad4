/*
 * Adapts the network client's serializer contract to MPSerializer, setting it up on construction;
 * msgType is ignored and objects that are not GSerializable are passed on as null.
 */
using System;

using MessagePack;

using GodNetClient;

namespace GFrameCore
{
    public class NetMessageSerializer : GodNetClient.INetMessageSerializer
    {
        public NetMessageSerializer(IRootSerializer root)
        {
            MPSerializer.Setup(root);
        }

        public ArraySegment<byte> Serialize(int msgType, object obj)
        {
            // Returns a view on the thread's pooled buffer.
            return MPSerializer.SerializeUnsafe(obj as GSerializable);
        }

        public int Serialize(ref byte[] buffer, int offset, int msgType, object obj)
        {
            return MPSerializer.Serialize(ref buffer, offset, obj as GSerializable);
        }

        public object Deserialize(int msgType, ArraySegment<byte> seg)
        {
            return MPSerializer.Deserialize(seg);
        }
    }
}
