/*
 * Contract the root serializer fills: formatters and resolvers to register, plus whole-message
 * encode and decode at an offset.
 */
using MessagePack;
using MessagePack.Formatters;

namespace GFrameCore
{
    public interface IRootSerializer
    {
        IMessagePackFormatter[] GetFormatters();

        IFormatterResolver[] GetResolvers();

        int Serialize(ref byte[] bytes, int offset, GSerializable obj, IFormatterResolver solver);

        GSerializable Deserialize(byte[] bytes, int offset, IFormatterResolver solver, out int readSize);
    }
}
