/*
 * Loads JSON config files as T through Newtonsoft-backed JsonHelper.FromJson, using the settings
 * field. Each public entry point builds a request and joins RootDir with the attribute path,
 * adding a file name for single loads. It then queues a ConfigManager job with Load to read the
 * text, ParseFile to deserialize it and end parsing on the request, and a callback for the result.
 * Only Parse keeps the result in config for Get; single loads pass it to PostParse and the
 * request.
 */
using System;
using Config.Helper;
using Newtonsoft.Json;

namespace Config.Parser {
    public class JsonParser<T> : ParserBase<T>, ISupportParseSingle, ISupportParseSingle<T> where T : IConfig {
        protected T config;
        
        /// <summary>
        /// Read each time ParseFile runs, so a subclass can set it before parsing to control
        /// deserialization.
        /// </summary>
        protected JsonSerializerSettings settings;
        
        public override ConfigRequest Parse(ParsePhase phase, bool loadAsync = true) {
            // Flag test: for example, LoadPhases 0b011 with phase 0b010 queues a load, while phase
            // 0b100 returns null.
            if ((configAttr.LoadPhases & phase) == 0) {
                return null;
            }

            ConfigRequest request = new ConfigRequest();
            // RootDir and the attribute path are joined without any separator in between.
            string path = ConfigManager.RootDir + configAttr.Path;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, (obj) => {
                // Only the full parse assigns config; before this callback runs, Get returns
                // default(T).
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
        public ConfigRequest<T> ParseSingleGeneric(string file, bool loadAsync = true) {
            return ParseSingleGenericInternal(file, null, loadAsync);
        }

        // 解析单个 - 泛型
        public void ParseSingleGeneric(string file, Action<T> callback, bool loadAsync = true) {
            ParseSingleGenericInternal(file, callback, loadAsync);
        }

        // 解析单个-内部实现
        private ConfigRequest ParseSingleInternal(string file, Action<object> callback, bool loadAsync) {
            ConfigRequest request = new ConfigRequest();
            request.Finished += callback;
            // The file name is appended right after the attribute path.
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
            // The request is already typed, so PostParse is given directly with no cast lambda.
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, PostParse));
            return request;
        }

        /// <summary>
        /// Reflects the last completed Parse; ParseSingle and ParseSingleGeneric leave it
        /// untouched.
        /// </summary>
        public T Get() {
            return config;
        }

        protected virtual void PostParse(T config) {
        }

        private void Load(ConfigRequestBase request, string file, bool loadAsync) {
            // Text is requested because ParseFile casts the data to string.
            ConfigManager.FileLoader.LoadFile(file, false, loadAsync, request);
        }

        /// <summary>
        /// Non-string data makes the cast throw InvalidCastException, and EndParsing is then never
        /// called.
        /// </summary>
        private void ParseFile(ConfigRequestBase request, object data) {
            // Read the json object directly from the file
            T config = JsonHelper.FromJson<T>((string) data, settings);

            // Deserialization finished!
            request.EndParsing(config);
        }
    }
}
