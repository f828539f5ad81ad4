/*
 * Converts a DebugChangeEquipModifaction to and from a five-element MessagePack array. Element 0
 * is the entity id, 1 the equip id, 2 the level, 3 the upgrade level and 4 the RefineLevels list
 * of ints. Serialize writes that order through resolver formatters. Deserialize reads the integers
 * directly and the list through the resolver, keyed only by array position. A null instance is
 * written and read as one nil byte.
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
    public sealed class DebugChangeEquipModifactionFormatter : IMessagePackFormatter<global::Common.DebugChangeEquipModifaction>
    {

        /// <summary>
        /// Returns bytes written. bytes is by ref so a write needing more space can swap in a
        /// larger array.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.DebugChangeEquipModifaction value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The header says five values follow. That number must track the writes below and the
            // cases in Deserialize.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 5);
            // EntityId is written first, making it element 0 on the wire.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.EntityId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.EquipId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.Level, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.UpgradeLevel, formatterResolver);
            // RefineLevels is a nested array at element 4, and its size depends on how many levels
            // the list holds.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Int32>>().Serialize(ref bytes, offset, value.RefineLevels, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// readSize gives the caller the full size of the encoded object.
        /// </summary>
        public global::Common.DebugChangeEquipModifaction Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // A nil marker occupies one byte and yields a null result.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length is the element count found in the data. It need not be 5.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __EntityId__ = default(global::System.Int32);
            var __EquipId__ = default(global::System.Int32);
            var __Level__ = default(global::System.Int32);
            var __UpgradeLevel__ = default(global::System.Int32);
            var __RefineLevels__ = default(global::System.Collections.Generic.List<global::System.Int32>);

            // Every case sets readSize, and the loop header adds it to offset. Given four
            // elements, RefineLevels stays null while the four integers are filled.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // Element 0 is EntityId, read as Int32.
                        __EntityId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __EquipId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __Level__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __UpgradeLevel__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        // The list formatter's readSize covers the nested array header and all of
                        // its items.
                        __RefineLevels__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Int32>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        // Elements beyond index 4 are skipped whole so the reported size stays
                        // correct.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize is reset to the total span from the array header to the end of the last
            // element.
            readSize = offset - startOffset;

            var ____result = new global::Common.DebugChangeEquipModifaction();
            // EntityId is assigned last here although it is element 0. The wire order is fixed by
            // the case indexes, not by the order of these assignments.
            ____result.EquipId = __EquipId__;
            ____result.Level = __Level__;
            ____result.UpgradeLevel = __UpgradeLevel__;
            ____result.RefineLevels = __RefineLevels__;
            ____result.EntityId = __EntityId__;
            return ____result;
        }
    }
}
