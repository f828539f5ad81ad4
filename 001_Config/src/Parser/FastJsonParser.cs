/*
 * Loads JSON config files as T and deserializes them with JsonHelper.FromJsonFast. Each public
 * entry point builds a request and joins RootDir with the attribute path, adding a file name for
 * single loads. It then queues a job with ConfigManager and hands it Load to read the text,
 * ParseFile to deserialize it and end parsing on the request, and a callback for the parsed
 * object. Only Parse stores its result in the config field that Get returns.
 */
using System;
using Config.Helper;

namespace Config.Parser {
    public class FastJsonParser<T> : ParserBase<T>, ISupportParseSingle, ISupportParseSingle<T> where T : IConfig {
        protected T config;

        public override ConfigRequest Parse(ParsePhase phase, bool loadAsync = true) {
            // Phases are flags: the job is queued only if LoadPhases shares a bit with phase.
            // Otherwise null is returned and nothing loads.
            if ((configAttr.LoadPhases & phase) == 0) {
                return null;
            }

            ConfigRequest request = new ConfigRequest();
            // The strings are joined as they are, with no separator added between them.
            string path = ConfigManager.RootDir + configAttr.Path;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, (obj) => {
                // This is the one place config is assigned, so Get returns default(T) until a full
                // Parse has reached this callback.
                config = (T) obj;
                PostParse(config);
            }));
            return request;
        }

        // 解析单个
        public ConfigRequest ParseSingle(string file, bool loadAsync = true) {
            return ParseSingleInternal(file, null, loadAsync);
        }

        // 解析单个
        public void ParseSingle(string file, Action<object> callback, bool loadAsync = true) {
            ParseSingleInternal(file, callback, loadAsync);
        }

        // 解析单个 - 泛型
        public ConfigRequest<T> ParseSingleGeneric(string file, bool loadAsync) {
            return ParseSingleGenericInternal(file, null, loadAsync);
        }

        // 解析单个 - 泛型
        public void ParseSingleGeneric(string file, Action<T> callback, bool loadAsync) {
            ParseSingleGenericInternal(file, callback, loadAsync);
        }

        // 解析单个-内部实现
        private ConfigRequest ParseSingleInternal(string file, Action<object> callback, bool loadAsync) {
            ConfigRequest request = new ConfigRequest();
            request.Finished += callback;
            // The file name follows the attribute path directly, so for single loads that path
            // works as a prefix.
            string path = ConfigManager.RootDir + configAttr.Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, (obj) => {
                PostParse((T) obj);
            }));
            return request;
        }

        // 解析单个-内部实现-泛型
        private ConfigRequest<T> ParseSingleGenericInternal(string file, Action<T> callback, bool loadAsync) {
            ConfigRequest<T> request = new ConfigRequest<T>();
            request.Finished += callback;
            string path = ConfigManager.RootDir + configAttr.Path + file;
            // Unlike the untyped path, the result is not cast in a lambda; PostParse is handed
            // over as it is.
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, PostParse));
            return request;
        }

        /// <summary>
        /// Single-file loads never change this value; only Parse does.
        /// </summary>
        public T Get() {
            return config;
        }

        /// <summary>
        /// Empty hook for subclasses, reached by full and single-file loads alike.
        /// </summary>
        protected virtual void PostParse(T config) {
        }

        private void Load(ConfigRequestBase request, string file, bool loadAsync) {
            // isBinary is false because ParseFile casts the loaded data to string.
            ConfigManager.FileLoader.LoadFile(file, false, loadAsync, request);
        }

        /// <summary>
        /// Loaded data that is not a string makes the cast throw InvalidCastException before
        /// EndParsing is reached.
        /// </summary>
        private void ParseFile(ConfigRequestBase request, object data) {
            // Read the json object directly from the file
            T config = JsonHelper.FromJsonFast<T>((string) data);

            // Deserialization finished!
            request.EndParsing(config);
        }
    }
}
