/*
 * Serializes an ItemData as a five-element MessagePack array and reads it back by position. The
 * elements are the 64-bit player id, the item index, the id, _Count and ParamDict, a dictionary
 * from string to ItemParam. Integers are written through resolver formatters and read directly.
 * ParamDict goes through the resolver's dictionary formatter both ways, so each ItemParam value
 * uses whatever formatter the resolver returns for that type. Serialize and Deserialize share the
 * element indexes, and a null ItemData is one nil byte.
 */
using System;
using MessagePack;
using UnityEngine;
using System.Collections.Generic;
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
    public sealed class ItemDataFormatter : IMessagePackFormatter<global::Common.ItemData>
    {

        /// <summary>
        /// Returns the number of bytes written. The buffer is passed by ref because nested
        /// dictionary writes can require a larger array.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.ItemData value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Five elements follow this header. Changing the member list means changing this count
            // and the matching case in Deserialize.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 5);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int64>().Serialize(ref bytes, offset, value.PlayerId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.ItemIndex, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            // _Count occupies element 3, and its name is used exactly as declared on the type.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value._Count, formatterResolver);
            // ParamDict is element 4, written as a nested map whose size depends on its entries
            // and on the ItemParam formatter.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::System.String, global::Common.ItemParam>>().Serialize(ref bytes, offset, value.ParamDict, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// readSize returns the total bytes of the encoded item, including the nested map.
        /// </summary>
        public global::Common.ItemData Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // A null item is represented by a single nil byte.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the count stored in the data, so missing trailing elements leave defaults
            // in place.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __PlayerId__ = default(global::System.Int64);
            var __ItemIndex__ = default(global::System.Int32);
            var __Id__ = default(global::System.Int32);
            var ___Count__ = default(global::System.Int32);
            var __ParamDict__ = default(global::System.Collections.Generic.Dictionary<global::System.String, global::Common.ItemParam>);

            // Each case sets readSize, and offset moves forward by it in the loop header. If the
            // array stops after three elements, _Count stays 0 and ParamDict stays null.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // PlayerId is read as Int64, and the other three integers as Int32.
                        __PlayerId__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 1:
                        __ItemIndex__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __Id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        ___Count__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        // The dictionary formatter's readSize spans the whole map, keys and nested
                        // ItemParam values included.
                        __ParamDict__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::System.String, global::Common.ItemParam>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        // Extra elements past index 4 are skipped as whole values.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize is replaced by the span of the entire array.
            readSize = offset - startOffset;

            // The new object receives the dictionary instance produced by the resolver's
            // formatter.
            var ____result = new global::Common.ItemData();
            ____result.PlayerId = __PlayerId__;
            ____result.ItemIndex = __ItemIndex__;
            ____result.Id = __Id__;
            ____result._Count = ___Count__;
            ____result.ParamDict = __ParamDict__;
            return ____result;
        }
    }
}
