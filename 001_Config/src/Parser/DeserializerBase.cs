/*
 * Turn loaded data into T: one returns it and exposes IsBinary, the other keeps it in Result.
 */
namespace Config.Parser {
    public interface ICustomDataDeserializer<T> {
        bool IsBinary { get; }
        T Deserialize(object data);
    }

    public interface IConfigDeserializer<T> {
        T Result { get; }
        void Deserialize(object data);
    }
}
