/*
 * Writes a ComponentDbWrapper as a five-element MessagePack array: container id, entity id, entity
 * class id, SerializeType and Content string. It reads the same layout back by position. Serialize
 * emits the values in index order through resolver formatters. Deserialize fills locals in one
 * pass over the array and assigns them to a new instance at the end. The element positions are the
 * contract between the two methods, and a null wrapper travels as one nil byte.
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
    public sealed class ComponentDbWrapperFormatter : IMessagePackFormatter<global::Common.ComponentDbWrapper>
    {

        /// <summary>
        /// The result is the byte count written. bytes may be replaced by a larger array during the
        /// writes, which is why it is passed by ref.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.ComponentDbWrapper value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The header count of 5 must equal the number of value writes that follow, or a reader
            // will misalign on the next value in the stream.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 5);
            // ContainerId is element 0, EntityId is 1, EntityClassId is 2, SerializeType is 3 and
            // Content is 4. Deserialize's cases use exactly these numbers.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int64>().Serialize(ref bytes, offset, value.ContainerId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.EntityId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.EntityClassId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.SerializeType>().Serialize(ref bytes, offset, value.SerializeType, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref bytes, offset, value.Content, formatterResolver);
            return offset - startOffset;
        }

        public global::Common.ComponentDbWrapper Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker here means the whole wrapper was null. Only that single byte is
            // consumed.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length comes from the payload, not from this type, so it can be smaller or larger
            // than 5.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __ContainerId__ = default(global::System.Int64);
            var __EntityId__ = default(global::System.Int32);
            var __EntityClassId__ = default(global::System.Int32);
            var __SerializeType__ = default(global::Common.SerializeType);
            var __Content__ = default(global::System.String);

            // offset advances by each element's readSize in the loop header. If length is 3, only
            // ContainerId, EntityId and EntityClassId are filled, and SerializeType and Content
            // keep their defaults.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __ContainerId__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 1:
                        // EntityId and EntityClassId are read as 32-bit integers. A stored value
                        // outside the Int32 range cannot be read back into them.
                        __EntityId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __EntityClassId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        // The enum is decoded by whatever formatter the resolver returns for
                        // SerializeType, the same lookup Serialize used.
                        __SerializeType__ = formatterResolver.GetFormatterWithVerify<global::Common.SerializeType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __Content__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    // Any element beyond index 4 is skipped as one complete MessagePack value,
                    // nested contents included.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize now covers the header and every element, so a caller reading a containing
            // structure continues right after this wrapper.
            readSize = offset - startOffset;

            var ____result = new global::Common.ComponentDbWrapper();
            ____result.ContainerId = __ContainerId__;
            ____result.EntityId = __EntityId__;
            ____result.EntityClassId = __EntityClassId__;
            ____result.SerializeType = __SerializeType__;
            ____result.Content = __Content__;
            return ____result;
        }
    }
}
