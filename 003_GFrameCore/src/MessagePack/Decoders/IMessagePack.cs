/*
 * Declares internal decoder contracts for MessagePack values, each reading from a byte array at an
 * offset. Most return the decoded value and report through readSize how many bytes were consumed,
 * so a caller can advance its offset by that amount. Array and map headers both decode to a uint.
 */
using System;

using MessagePack;

namespace MessagePack.Decoders
{
    interface IArrayHeaderDecoder
    {
        uint Read(byte[] bytes, int offset, out int readSize);
    }

    /// <summary>
    /// Takes no bytes or offset, so an implementation can only return a value held in itself.
    /// </summary>
    interface IBooleanDecoder
    {
        bool Read();
    }

    interface IByteDecoder
    {
        byte Read(byte[] bytes, int offset, out int readSize);
    }

    interface IBytesDecoder
    {
        byte[] Read(byte[] bytes, int offset, out int readSize);
    }

    /// <summary>
    /// Returns an ArraySegment over the input where IBytesDecoder returns a byte array;
    /// IStringSegmentDecoder shares this signature.
    /// </summary>
    interface IBytesSegmentDecoder
    {
        ArraySegment<byte> Read(byte[] bytes, int offset, out int readSize);
    }

    interface IDateTimeDecoder
    {
        System.DateTime Read(byte[] bytes, int offset, out int readSize);
    }

    interface IDoubleDecoder
    {
        double Read(byte[] bytes, int offset, out int readSize);
    }

    interface IExtDecoder
    {
        ExtensionResult Read(byte[] bytes, int offset, out int readSize);
    }

    interface IExtHeaderDecoder
    {
        /// <summary>
        /// Decodes only the extension header, where IExtDecoder returns a full ExtensionResult.
        /// </summary>
        ExtensionHeader Read(byte[] bytes, int offset, out int readSize);
    }

    interface IInt16Decoder
    {
        short Read(byte[] bytes, int offset, out int readSize);
    }

    interface IInt32Decoder
    {
        int Read(byte[] bytes, int offset, out int readSize);
    }

    interface IInt64Decoder
    {
        long Read(byte[] bytes, int offset, out int readSize);
    }

    interface IMapHeaderDecoder
    {
        uint Read(byte[] bytes, int offset, out int readSize);
    }

    /// <summary>
    /// Unlike the others it has no out parameter and returns an int directly.
    /// </summary>
    interface IReadNextDecoder
    {
        int Read(byte[] bytes, int offset);
    }

    interface ISByteDecoder
    {
        sbyte Read(byte[] bytes, int offset, out int readSize);
    }

    interface ISingleDecoder
    {
        float Read(byte[] bytes, int offset, out int readSize);
    }

    interface IStringDecoder
    {
        string Read(byte[] bytes, int offset, out int readSize);
    }

    interface IStringSegmentDecoder
    {
        ArraySegment<byte> Read(byte[] bytes, int offset, out int readSize);
    }

    interface IUInt16Decoder
    {
        ushort Read(byte[] bytes, int offset, out int readSize);
    }

    interface IUInt32Decoder
    {
        uint Read(byte[] bytes, int offset, out int readSize);
    }

    interface IUInt64Decoder
    {
        ulong Read(byte[] bytes, int offset, out int readSize);
    }
}
