/*
 * Maps a ContainerDbWraper to a two-element MessagePack array holding its 64-bit Id at position 0
 * and its 32-bit ClassId at position 1, and reads it back. Serialize writes the header and both
 * values. Deserialize reads by position, tolerates shorter or longer arrays, and builds the object
 * at the end. A null reference becomes a single nil byte and reads back as null.
 */
using System;
using MessagePack;
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace MessagePack.Formatters.Common
{
    using Common;

    [SuppressMessage("Style", "IDE0063:Simplify Using", Justification = "Generated Code")]
    [SuppressMessage("Style", "IDE0083:Pattern matching 'not expression' can be used", Justification = "Generated Code")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Generated Code")]
    [SuppressMessage("Style", "RCS1206:Use conditional access", Justification = "Generated Code")]
    [SuppressMessage("Style", "RCS1213:Remove unused member declaration.", Justification = "Generated Code")]
    public sealed class ContainerDbWraperFormatter : IMessagePackFormatter<global::Common.ContainerDbWraper>
    {

        /// <summary>
        /// Returns bytes written. The buffer is passed by ref because a write may replace it with a
        /// larger one.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.ContainerDbWraper value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The count of 2 tells readers how many values follow and must match the writes below.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int64>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.ClassId, formatterResolver);
            return offset - startOffset;
        }

        public global::Common.ContainerDbWraper Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is taken from the data. A one-element array sets only Id and leaves ClassId
            // at 0.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __Id__ = default(global::System.Int64);
            var __ClassId__ = default(global::System.Int32);

            // readSize from each case is added to offset after every element, so each branch must
            // assign it.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __Id__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 1:
                        // ClassId comes back as Int32, matching the Int32 formatter used when
                        // writing.
                        __ClassId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    // Elements past index 1 are skipped intact so that the reported size still
                    // covers the whole array.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports the full span consumed, header included, for the caller to advance by.
            readSize = offset - startOffset;

            var ____result = new global::Common.ContainerDbWraper();
            ____result.Id = __Id__;
            ____result.ClassId = __ClassId__;
            return ____result;
        }
    }
}
