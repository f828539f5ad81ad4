/*
 * Defines the manager's stage values and a request's progress values from NotStarted to Finish.
 * Waiting and Parsed are aliases of the first and last stages. It also defines the callback
 * signatures for loading, parsing and post-parsing a request.
 */
namespace Config {
    public enum ConfigManagerStatus {
        BeforeParsingLaunch = 0,
        Waiting = BeforeParsingLaunch,
        ParsingLaunch = 1,
        BeforeParsingGame = 2,
        ParsingGame = 3,
        ParsePhaseFinished = 4,
        Parsed = ParsePhaseFinished,
    }

    public enum ParseStatus {
        NotStarted = 0,
        Loading = 1,
        Loaded = 2,
        Parsing = 3,
        Parsed = 4,
        Finish = 5
    }

    public delegate void LoadDelegate(ConfigRequestBase request, string file, bool loadAsync);
    public delegate void ParseDelegate(ConfigRequestBase request, object data);
    public delegate void ParseDelegate<T>(ConfigRequestBase request, object data);
    public delegate void PostParseDelegate(object data);
    public delegate void PostParseDelegate<T>(T data);
    internal delegate void StatusChanged(ConfigRequestBase request);
}
