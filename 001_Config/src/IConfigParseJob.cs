/*
 * One table file's job: its request, async flag, and Load, Parse, PostParse steps.
 */
namespace Config {
    public interface IConfigParseJob {
        string File { get; }
        ConfigRequestBase Request { get; }
        bool LoadAsync { get; }
        void Load();
        void Parse();
        void PostParse();
    }
}
