/*
 * Reads and writes a DebugChangeSkillModifaction as a five-element MessagePack array of Int32
 * values. The order is entity id, skill index, skill id, level and rank. Serialize emits the
 * values in that order through the resolver's Int32 formatter, and Deserialize reads each one
 * directly as Int32 by its array position. Because every member is a plain integer, each element
 * is a single MessagePack integer whose size depends on its value. Null is one nil byte.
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
    public sealed class DebugChangeSkillModifactionFormatter : IMessagePackFormatter<global::Common.DebugChangeSkillModifaction>
    {

        /// <summary>
        /// The return value is the number of bytes appended at offset. The buffer may be replaced,
        /// so it is passed by ref.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.DebugChangeSkillModifaction value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // The count of 5 must stay equal to the number of writes that follow.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 5);
            // Wire positions follow this write order: EntityId is 0, SkillIndex 1, SkillId 2,
            // Level 3 and Rank 4.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.EntityId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.SkillIndex, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.SkillId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.Level, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int32>().Serialize(ref bytes, offset, value.Rank, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// readSize reports the bytes consumed so the caller can continue after this object.
        /// </summary>
        public global::Common.DebugChangeSkillModifaction Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // Only the single nil byte is consumed for a null value.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The element count is taken from the payload, so older or newer layouts with fewer or
            // more elements still parse.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __EntityId__ = default(global::System.Int32);
            var __SkillIndex__ = default(global::System.Int32);
            var __SkillId__ = default(global::System.Int32);
            var __Level__ = default(global::System.Int32);
            var __Rank__ = default(global::System.Int32);

            // offset advances by each case's readSize in the loop header. A two-element array sets
            // only EntityId and SkillIndex, and SkillId, Level and Rank stay 0.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // Each case reads an Int32, matching the Int32 formatter used on the write
                        // side for every member.
                        __EntityId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __SkillIndex__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __SkillId__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __Level__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 4:
                        __Rank__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        // Unrecognized indexes past 4 are consumed as complete values and ignored.
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize now spans the header and all elements.
            readSize = offset - startOffset;

            var ____result = new global::Common.DebugChangeSkillModifaction();
            ____result.SkillIndex = __SkillIndex__;
            ____result.SkillId = __SkillId__;
            ____result.Level = __Level__;
            ____result.Rank = __Rank__;
            // EntityId is assigned last, but it was read from element 0. Assignment order has no
            // effect on the wire layout.
            ____result.EntityId = __EntityId__;
            return ____result;
        }
    }
}
