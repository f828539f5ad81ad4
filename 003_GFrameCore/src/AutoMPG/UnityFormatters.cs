/*
 * Writes Unity's Vector2, Vector3 and Quaternion as MessagePack arrays of float32 components and
 * reads them back. Each Serialize writes an array header, then one float per component in x, y, z,
 * w order, and returns how many bytes it added. Each Deserialize passes the element count it needs
 * to the shared ReadFloats. ReadFloats returns the floats and the total bytes consumed, so all
 * three types read arrays in the same tolerant way.
 */
using MessagePack;
using MessagePack.Formatters;
using UnityEngine;

namespace AutoMPG
{
    // Unity's vectors as float arrays: [x, y], [x, y, z], [x, y, z, w]

    public sealed class Vector2Formatter : IMessagePackFormatter<Vector2>
    {
        public int Serialize(ref byte[] bytes, int offset, Vector2 value, IFormatterResolver formatterResolver)
        {
            // startOffset lets the method return the bytes written. Per the MessagePack format, a
            // fixarray header is one byte and a float32 is five (marker plus four bytes), so a
            // Vector2 takes 1 + 2*5 = 11 bytes.
            var startOffset = offset;
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.x);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.y);
            return offset - startOffset;
        }

        public Vector2 Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // readSize comes back as the length of the whole array, so the caller moves past every
            // element even when the array holds more than two.
            var f = UnityFormatters.ReadFloats(bytes, offset, 2, out readSize);
            return new Vector2(f[0], f[1]);
        }
    }

    public sealed class Vector3Formatter : IMessagePackFormatter<Vector3>
    {
        public int Serialize(ref byte[] bytes, int offset, Vector3 value, IFormatterResolver formatterResolver)
        {
            var startOffset = offset;
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.x);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.y);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.z);
            return offset - startOffset;
        }

        public Vector3 Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            var f = UnityFormatters.ReadFloats(bytes, offset, 3, out readSize);
            return new Vector3(f[0], f[1], f[2]);
        }
    }

    public sealed class QuaternionFormatter : IMessagePackFormatter<Quaternion>
    {
        public int Serialize(ref byte[] bytes, int offset, Quaternion value, IFormatterResolver formatterResolver)
        {
            var startOffset = offset;
            offset += MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 4);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.x);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.y);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.z);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.w);
            return offset - startOffset;
        }

        public Quaternion Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            var f = UnityFormatters.ReadFloats(bytes, offset, 4, out readSize);
            return new Quaternion(f[0], f[1], f[2], f[3]);
        }
    }

    internal static class UnityFormatters
    {
        // reads an array of floats; elements past count are skipped, missing ones stay 0
        public static float[] ReadFloats(byte[] bytes, int offset, int count, out int readSize)
        {
            // values starts as all zeros, and that is what a short array leaves in the slots it
            // never fills; e.g. [1, 2] read with count 3 gives {1, 2, 0}.
            var startOffset = offset;
            var values = new float[count];
            var length = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;
            // readSize is reused: the loop body sets it to the size of the element just read or
            // skipped, and the loop header adds it to offset before the next element.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                if (i < count)
                {
                    values[i] = MessagePackBinary.ReadSingle(bytes, offset, out readSize);
                }
                else
                {
                    // Extra elements are stepped over without being parsed as floats; e.g. [1, 2,
                    // 3, 4] read as a Vector3 keeps 1, 2 and 3 and skips the 4.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
            }
            // Replaces the last element's size with the total span from the array header to the
            // end of the last element, which is what Deserialize must report.
            readSize = offset - startOffset;
            return values;
        }
    }
}
