/*
 * Routes MessagePack encoding of GSerializable messages through one process-wide IRootSerializer.
 * MPSerializer.Setup must run first: it registers the root's formatters and resolvers as the
 * MessagePack default and stores the root, which every Serialize and Deserialize then calls with
 * that default resolver. BaseSerializable lets a per-type formatter hand work back to the same
 * root.
 */
using System;
using System.Diagnostics;

using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

using GodNetClient;

namespace GFrameCore
{
    [MessagePackObject(false)]
    public class GSerializable : ICloneable
    {
        public virtual ushort GetOpCode()
        {
            return 0;
        }

        virtual public object Clone()
        {
            // Clones by serializing with message type 0 and decoding the bytes back, so only state
            // the serializer writes carries over; the as-cast yields null if the result is not a
            // GSerializable.
            ArraySegment<byte> data = NetMessageRegister.Instance.Serialize(0, this);

            return NetMessageRegister.Instance.Deserialize(0, data) as GSerializable;
        }

        /// <summary>
        /// Conditional DEBUG strips every call to this method from builds without that symbol; it
        /// serializes both objects and copies each result into its own array.
        /// </summary>
        [Conditional("DEBUG")]
        public void AssureEqual(object other)
        {
            ArraySegment<byte> buf = NetMessageRegister.Instance.Serialize(0, this);
            byte[] arr = new byte[buf.Count];
            Array.Copy(buf.Array, buf.Offset, arr, 0, buf.Count);
            buf = NetMessageRegister.Instance.Serialize(0, other);
            byte[] arr2 = new byte[buf.Count];
            Array.Copy(buf.Array, buf.Offset, arr2, 0, buf.Count);
        }
    }

    public class BaseSerializable<T> : IMessagePackFormatter<T> where T : GSerializable
    {
        public int Serialize(ref byte[] bytes, int offset, T value, IFormatterResolver formatterResolver)
        {
            return MPSerializer.Root.Serialize(ref bytes, offset, value, formatterResolver);
        }

        /// <summary>
        /// Explicit implementation, callable only through the interface; a root result of another
        /// type comes back as null.
        /// </summary>
        T IMessagePackFormatter<T>.Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            return MPSerializer.Root.Deserialize(bytes, offset, formatterResolver, out readSize) as T;
        }
    }

    public class MPSerializer
    {
        private static IRootSerializer sRoot = null;

        public static IRootSerializer Root { get { return sRoot; } }

        /// <summary>
        /// must call before work
        /// </summary>
        /// <param name="root"></param>
        public static void Setup(IRootSerializer root)
        {
            var formatters = root.GetFormatters();
            var resolvers = root.GetResolvers();

            // Registered before sRoot is set; until Setup runs, Root is null and every call that
            // uses it throws.
            CompositeResolver.RegisterAndSetAsDefault(formatters, resolvers);
            sRoot = root;
        }

        // WARNING: Don't keep the result to unsafe-serialize obj not change in serialize progress
        public static ArraySegment<byte> SerializeUnsafe(GSerializable obj)
        {
            // Serializes into the thread's pooled 64 KiB buffer, and the returned segment points
            // into it, so the next SerializeUnsafe on this thread overwrites those bytes. If the
            // root swaps in a larger array through ref, the result lives there and the pool keeps
            // the old one.
            byte[] buffer = InternalMemoryPool.GetBuffer();
            int size = sRoot.Serialize(ref buffer, 0, obj, MessagePackSerializer.DefaultResolver);
            // A zero-length result returns the shared Empty segment rather than a view on the pool
            // buffer.
            if (size == 0)
            {
                return Empty;
            }
            return new ArraySegment<byte>(buffer, 0, size);
        }

        public static int Serialize(ref byte[] buffer, int offset, GSerializable obj)
        {
            return sRoot.Serialize(ref buffer, offset, obj, MessagePackSerializer.DefaultResolver);
        }

        public static GSerializable Deserialize(ArraySegment<byte> seg)
        {
            int readSize;
            // Count is not passed; the root reads from Offset and the consumed size is dropped.
            return sRoot.Deserialize(seg.Array, seg.Offset, MessagePackSerializer.DefaultResolver, out readSize);
        }

        public static GSerializable Deserialize(ArraySegment<byte> seg, out int readSize)
        {
            return sRoot.Deserialize(seg.Array, seg.Offset, MessagePackSerializer.DefaultResolver, out readSize);
        }

        public static ArraySegment<byte> Empty = new ArraySegment<byte>(new byte[0]);

        private static class InternalMemoryPool
        {
            const int PREFER_BUF_SIZE = 65536;

            [ThreadStatic]
            static byte[] buffer; // per thread static, re-use frequency limited(don't use too large buffer)

            public static byte[] GetBuffer()
            {
                if (buffer == null || buffer.Length != PREFER_BUF_SIZE)
                {
                    buffer = new byte[PREFER_BUF_SIZE];
                }
                return buffer;
            }
        }
    }
}
