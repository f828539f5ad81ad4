/*
 * Converts an ItemParamSkill to and from a two-element MessagePack array of Int32 values, with
 * Level at position 0 and Rank at position 1. Serialize writes the header and both integers.
 * Deserialize reads by position, skips any extra elements and leaves missing ones at 0. A null
 * value becomes one nil byte and reads back as null.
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
    public sealed class ItemParamSkillFormatter : IMessagePackFormatter<global::Common.ItemParamSkill>
    {

        /// <summary>
        /// Returns the bytes written. bytes is passed by ref so a write can enlarge the buffer.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.ItemParamSkill value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The header count of 2 must match the two writes below.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
            // Level is element 0 and Rank is element 1, the indexes Deserialize switches on.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.Level, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.Rank, formatterResolver);
            return offset - startOffset;
        }

        public global::Common.ItemParamSkill Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // length comes from the payload. A one-element array yields Level only, and Rank stays
            // 0.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __Level__ = default(global::System.Int32);
            var __Rank__ = default(global::System.Int32);

            // The loop header adds each element's readSize to offset, so every case assigns it.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __Level__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __Rank__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        // Indexes above 1 are skipped as complete values to keep the byte count
                        // right.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Reports the span of the whole array, header included.
            readSize = offset - startOffset;

            var ____result = new global::Common.ItemParamSkill();
            ____result.Level = __Level__;
            ____result.Rank = __Rank__;
            return ____result;
        }
    }
}
