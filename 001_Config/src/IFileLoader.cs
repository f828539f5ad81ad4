/*
 * Loads config files into requests, text or binary, sync or async, and tests existence.
 */
namespace Config {
    public interface IFileLoader {
        void Initialize(ConfigManager manager);
        void LoadFile(string file, bool isBinary, bool async, ConfigRequestBase request);
        bool Exists(string file);
    }
}
