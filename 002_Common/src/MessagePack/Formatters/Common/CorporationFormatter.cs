/*
 * Serializes a Corporation as a six-element MessagePack array and reads it back by position. The
 * elements are, in order, id, name, level, the PlayerIds list, map id and the Items dictionary
 * keyed by int. Scalars are written through resolver formatters and read directly as integers. The
 * list and dictionary go through the resolver both ways, so each ItemData value is encoded by
 * whatever formatter the resolver has for that type. A null Corporation is a single nil byte, and
 * the member indexes are shared between Serialize and Deserialize.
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
    public sealed class CorporationFormatter : IMessagePackFormatter<global::Common.Corporation>
    {

        /// <summary>
        /// Returns the number of bytes written. The buffer is passed by ref so that growing it
        /// during the nested collection writes reaches the caller.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.Corporation value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Six matches the six writes below. Adding a member means raising this count and
            // adding a case at the same index in Deserialize.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 6);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int64>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.Level, formatterResolver);
            // The list is encoded as a nested array inside element 3. Its own length prefix lets
            // Deserialize skip or read it as one value.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Int32>>().Serialize(ref bytes, offset, value.PlayerIds, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int64>().Serialize(ref bytes, offset, value.MapId, formatterResolver);
            // Items is element 5. Every ItemData value inside is written by the resolver's
            // ItemData formatter, so the size of this element depends on its contents.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::System.Int32, global::Common.ItemData>>().Serialize(ref bytes, offset, value.Items, formatterResolver);
            return offset - startOffset;
        }

        public global::Common.Corporation Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is read from the payload and may differ from 6. Missing trailing elements
            // simply are not read.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __Id__ = default(global::System.Int64);
            var __Name__ = default(global::System.String);
            var __Level__ = default(global::System.Int32);
            var __PlayerIds__ = default(global::System.Collections.Generic.List<global::System.Int32>);
            var __MapId__ = default(global::System.Int64);
            var __Items__ = default(global::System.Collections.Generic.Dictionary<global::System.Int32, global::Common.ItemData>);

            // Each element's readSize is added to offset by the loop header. A four-element array,
            // for example, fills Id, Name, Level and PlayerIds and leaves MapId at 0 and Items
            // null.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // Id and MapId are read as Int64, Level as Int32, matching the integer
                        // formatters used on the write side.
                        __Id__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 1:
                        __Name__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __Level__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        // The collection formatter reports its total size, nested elements
                        // included, through readSize.
                        __PlayerIds__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Int32>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __MapId__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 5:
                        __Items__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::System.Int32, global::Common.ItemData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        // Unknown trailing elements are consumed whole so that the next value
                        // starts at the right byte.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize becomes the span of the entire Corporation, not the last element.
            readSize = offset - startOffset;

            // The collection instances returned by the resolver are assigned as-is to the new
            // object.
            var ____result = new global::Common.Corporation();
            ____result.Id = __Id__;
            ____result.Name = __Name__;
            ____result.Level = __Level__;
            ____result.PlayerIds = __PlayerIds__;
            ____result.MapId = __MapId__;
            ____result.Items = __Items__;
            return ____result;
        }
    }
}
