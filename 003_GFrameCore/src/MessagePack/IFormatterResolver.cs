/*
 * Lookup contract returning the MessagePack formatter for a type T.
 */
using MessagePack.Formatters;

namespace MessagePack
{
    public interface IFormatterResolver
    {
        IMessagePackFormatter<T> GetFormatter<T>();
    }
}
