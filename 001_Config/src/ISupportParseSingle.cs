/*
 * Parses one named file, returning a request or calling back with the result, untyped or typed as
 * T; loads async by default.
 */
using System;

namespace Config {
    public interface ISupportParseSingle {
        ConfigRequest ParseSingle(string file, bool loadAsync = true);
        void ParseSingle(string file, Action<object> callback, bool loadAsync = true);
    }

    public interface ISupportParseSingle<T> {
        ConfigRequest<T> ParseSingleGeneric(string file, bool loadAsync = true);
        void ParseSingleGeneric(string file, Action<T> callback, bool loadAsync = true);
    }
}
