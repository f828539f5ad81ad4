/*
 * Converts a CharacterComponent to and from a five-element MessagePack array whose positions are
 * fixed: player id, profession, name, icon, Jingjie. Serialize writes the array header and then
 * each member through the formatter the resolver supplies for its type. Deserialize walks the
 * array by position into locals and builds the object only after the whole array has been
 * consumed. Both methods must agree on every member's index, so moving a write without moving the
 * matching case breaks every payload already stored or sent. A null object is sent as a single nil
 * byte in both directions.
 */
using System;
using MessagePack;
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace MessagePack.Formatters.Common
{
    using Common;

    /// <summary>
    /// These suppressions only silence style analyzers and have no effect at run time.
    /// </summary>
    [SuppressMessage("Style", "IDE0063:Simplify Using", Justification = "Generated Code")]
    [SuppressMessage("Style", "IDE0083:Pattern matching 'not expression' can be used", Justification = "Generated Code")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Generated Code")]
    [SuppressMessage("Style", "RCS1206:Use conditional access", Justification = "Generated Code")]
    [SuppressMessage("Style", "RCS1213:Remove unused member declaration.", Justification = "Generated Code")]
    public sealed class CharacterComponentFormatter : IMessagePackFormatter<global::Common.CharacterComponent>
    {
        /// <summary>
        /// Returns the number of bytes written from offset onward. The buffer is passed by ref so
        /// that a write needing more room can hand back a larger array, and callers must keep using
        /// that array.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.CharacterComponent value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Deserialize expects this count to match the number of writes below. The one-byte
            // fixed array header can only express counts up to 15.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 5);
            // The order of these writes defines the wire index: PlayerId is element 0 and Jingjie
            // is element 4.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Int64>().Serialize(ref bytes, offset, value.PlayerId, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.Profession>().Serialize(ref bytes, offset, value.Profession, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref bytes, offset, value.Name, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref bytes, offset, value.Icon, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.Jingjie>().Serialize(ref bytes, offset, value.Jingjie, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// readSize reports how many bytes the whole value occupied, so the caller can step past
        /// it.
        /// </summary>
        public global::Common.CharacterComponent Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // A nil marker is one byte, so a null value consumes exactly one.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            var __PlayerId__ = default(global::System.Int64);
            var __Profession__ = default(global::Common.Profession);
            var __Name__ = default(global::System.String);
            var __Icon__ = default(global::System.String);
            var __Jingjie__ = default(global::Common.Jingjie);

            // Each pass decodes one element, and the loop header adds that element's readSize to
            // offset, so every case must set readSize. An array of only three elements leaves Icon
            // null and Jingjie at its enum zero value.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // Read directly as a MessagePack integer instead of through the resolver.
                        // This accepts what the Int64 formatter wrote at element 0.
                        __PlayerId__ = global::MessagePack.MessagePackBinary.ReadInt64(bytes, offset, out readSize);
                        break;
                    case 1:
                        __Profession__ = formatterResolver.GetFormatterWithVerify<global::Common.Profession>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __Name__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __Icon__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __Jingjie__ = formatterResolver.GetFormatterWithVerify<global::Common.Jingjie>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    // Indexes above 4, such as those from a payload with extra trailing members,
                    // are skipped whole so that offset stays aligned.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // The total span, header included, replaces the last element's size.
            readSize = offset - startOffset;

            // Properties are set only after every element has parsed, so a read that throws
            // partway never leaves a half-filled object behind.
            var ____result = new global::Common.CharacterComponent();
            ____result.PlayerId = __PlayerId__;
            ____result.Profession = __Profession__;
            ____result.Name = __Name__;
            ____result.Icon = __Icon__;
            ____result.Jingjie = __Jingjie__;
            return ____result;
        }
    }
}
