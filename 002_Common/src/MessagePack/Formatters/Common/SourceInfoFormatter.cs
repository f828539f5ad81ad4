/*
 * Writes a SourceInfo as a six-element MessagePack array and reads it back by position. The
 * elements are id, class id, the Props dictionary from PropType to int, faction, a nested
 * ItemParamSkill and a single-precision Level. Integers and the float are read directly, while the
 * dictionary and the nested skill go through the formatters the resolver supplies. Serialize and
 * Deserialize share the element indexes. A null SourceInfo is one nil byte, and missing trailing
 * elements leave defaults.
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
    public sealed class SourceInfoFormatter : IMessagePackFormatter<global::Common.SourceInfo>
    {

        /// <summary>
        /// Returns the byte count written from offset. bytes is by ref because the nested
        /// dictionary and skill writes can replace the buffer.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.SourceInfo value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The count of 6 covers the six writes below. The one-byte fixed array header holds
            // counts up to 15.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 6);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.Id, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.ClassId, formatterResolver);
            // Props is element 2, a nested map whose PropType keys are encoded by the resolver's
            // formatter for that enum.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::Common.PropType, global::System.Int32>>().Serialize(ref bytes, offset, value.Props, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.Faction, formatterResolver);
            // ParamSkill is element 4 and is written by the resolver's ItemParamSkill formatter,
            // which also decides how a null ParamSkill is encoded.
            offset += formatterResolver.GetFormatterWithVerify<global::Common.ItemParamSkill>().Serialize(ref bytes, offset, value.ParamSkill, formatterResolver);
            // Level is a Single here, unlike the integer Level fields elsewhere, and is read back
            // with ReadSingle at index 5.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Single>().Serialize(ref bytes, offset, value.Level, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// readSize gives the full size of this SourceInfo, including the nested map and skill.
        /// </summary>
        public global::Common.SourceInfo Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // A single nil byte means the SourceInfo itself was null.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The element count is taken from the data and may be less or more than 6.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __Id__ = default(global::System.Int32);
            var __ClassId__ = default(global::System.Int32);
            var __Props__ = default(global::System.Collections.Generic.Dictionary<global::Common.PropType, global::System.Int32>);
            var __Faction__ = default(global::System.Int32);
            var __ParamSkill__ = default(global::Common.ItemParamSkill);
            var __Level__ = default(global::System.Single);

            // Each case sets readSize, and the loop header adds it to offset. With four elements,
            // ParamSkill stays null and Level stays 0.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __Id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __ClassId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        // The dictionary formatter's readSize covers the map header and every key
                        // and value pair.
                        __Props__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::Common.PropType, global::System.Int32>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __Faction__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        // The nested formatter reports the full size of the ItemParamSkill array,
                        // or one byte if it was nil.
                        __ParamSkill__ = formatterResolver.GetFormatterWithVerify<global::Common.ItemParamSkill>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        __Level__ = global::MessagePack.MessagePackBinary.ReadSingle(bytes, offset, out readSize);
                        break;
                    default:
                        // Elements past index 5 are skipped as whole values so the total size
                        // stays correct.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize becomes the span of the entire array rather than the last element.
            readSize = offset - startOffset;

            var ____result = new global::Common.SourceInfo();
            ____result.Id = __Id__;
            ____result.ClassId = __ClassId__;
            ____result.Props = __Props__;
            ____result.Faction = __Faction__;
            ____result.ParamSkill = __ParamSkill__;
            ____result.Level = __Level__;
            return ____result;
        }
    }
}
