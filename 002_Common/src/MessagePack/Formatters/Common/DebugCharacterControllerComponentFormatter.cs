/*
 * Encodes a DebugCharacterControllerComponent as an empty MessagePack array, carrying no member
 * data, and decodes any array by discarding its contents and returning a new instance. A null
 * value is written as one nil byte and read back as null.
 */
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
    public sealed class DebugCharacterControllerComponentFormatter : IMessagePackFormatter<global::Common.DebugCharacterControllerComponent>
    {
        /// <summary>
        /// Returns the bytes written, which is just the array header for a non-null value, or the
        /// nil byte for null.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::Common.DebugCharacterControllerComponent value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // A count of zero means no values follow. Deserialize therefore has nothing to read
            // for data it wrote itself.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 0);
            return offset - startOffset;
        }

        /// <summary>
        /// Accepts an array of any length, so payloads carrying elements still parse, but their
        /// contents are dropped.
        /// </summary>
        public global::Common.DebugCharacterControllerComponent Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            // Unlike the other formatters, offset advances inside the loop body, after each
            // element has been skipped.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                {
                    // Every element, whatever its type, is skipped as one complete value, nested
                    // contents included.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                }

                offset += readSize;
            }

            // readSize covers the header plus every skipped element, so the caller lands right
            // after the array.
            readSize = offset - startOffset;

            // The result has only what the parameterless constructor gives it, since nothing read
            // from the array is used.
            var ____result = new global::Common.DebugCharacterControllerComponent();
            return ____result;
        }
    }
}
