/*
 * Binds to the manager, parses one phase into a request, validates, post-parses.
 */
namespace Config {
    public interface IParser {
        void Initialize(ConfigManager manager);
        ConfigRequest Parse(ParsePhase phase, bool loadAsync);
        void Validate();
        void PostParse();
    }
}
