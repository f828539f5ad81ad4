/*
 * Loads a CSV file into a dictionary of rows keyed by one member of T. Initialize picks that
 * member through CsvKeyAttribute. Parse then queues the load-and-convert job, stores the
 * dictionary in configs for Get, GetKeys and GetAll, and calls PostParse. ParseSingle and
 * ParseSingleGeneric read another file under the same path prefix and pass its dictionary only to
 * PostParse and the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Config.Helper;

namespace Config.Parser {
    // 自动根据CsvKeyAttribute确定主键
    
    // 带效率基类
    public class KeyCsvParser<T, K, D> : ParserBase<T>, ISupportParseSingle, ISupportParseSingle<Dictionary<K, T>> where T : IConfig where D : KeyCsvDeserializer<T, K>, new() {
        
        /// <summary>
        /// Holds the name of the member marked with CsvKeyAttribute, which CsvHelper uses to key
        /// each row.
        /// </summary>
        protected string keyName;
        protected Dictionary<K, T> configs;

        public override void Initialize(ConfigManager manager) {
            base.Initialize(manager);
            
            // Public properties are checked first, and the first marked one wins. Fields are
            // consulted only when no property carries the marker.
            PropertyInfo[] props = typeof(T).GetProperties();
            foreach (PropertyInfo prop in props) {
                var attr = prop.GetCustomAttribute<CsvKeyAttribute>();
                if (attr != null) {
                    keyName = prop.Name;
                    break;
                }
            }

            if (string.IsNullOrEmpty(keyName)) {
                FieldInfo[] fieldInfos = typeof(T).GetFields();
                foreach (FieldInfo fi in fieldInfos) {
                    var attr = fi.GetCustomAttribute<CsvKeyAttribute>();
                    if (attr != null) {
                        keyName = fi.Name;
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(keyName)) {
                throw new Exception("类型的成员没有CsvKeyAttribute，无法解析: " + typeof(T));
            }
        }

        public override ConfigRequest Parse(ParsePhase phase, bool loadAsync = true) {
            // Returns null, with no job queued, when the requested phase is not among LoadPhases.
            if ((configAttr.LoadPhases & phase) == 0) {
                return null;
            }

            ConfigRequest request = new ConfigRequest();
            string path = ConfigManager.RootDir + configAttr.Path;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, (obj) => {
                configs = (Dictionary<K, T>) obj;
                PostParse(configs);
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
        public ConfigRequest<Dictionary<K, T>> ParseSingleGeneric(string file, bool loadAsync = true) {
            return ParseSingleGenericInternal(file, null, loadAsync);
        }

        // 解析单个 - 泛型
        public void ParseSingleGeneric(string file, Action<Dictionary<K, T>> callback, bool loadAsync = true) {
            ParseSingleGenericInternal(file, callback, loadAsync);
        }

        // 解析单个-内部实现
        private ConfigRequest ParseSingleInternal(string file, Action<object> callback, bool loadAsync) {
            ConfigRequest request = new ConfigRequest();
            request.Finished += callback;
            string path = ConfigManager.RootDir + configAttr.Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, (obj) => {
                PostParse((Dictionary<K, T>) obj);
            }));
            return request;
        }

        // 解析单个-内部实现-泛型
        private ConfigRequest<Dictionary<K, T>> ParseSingleGenericInternal(string file, Action<Dictionary<K, T>> callback, bool loadAsync) {
            ConfigRequest<Dictionary<K, T>> request = new ConfigRequest<Dictionary<K, T>>();
            request.Finished += callback;
            string path = ConfigManager.RootDir + configAttr.Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, PostParse));
            return request;
        }

        public T Get(K key) {
            // Returns default(T) for an unknown key. configs must already have been filled by
            // Parse.
            return configs.TryGetValue(key, out T config) ? config : default;
        }
        
        public K[] GetKeys() {
            // GetKeys and GetAll build a new array on each call, so changing the array does not
            // change the stored dictionary.
            return configs.Keys.ToArray();
        }
        
        public T[] GetAll() {
            return configs.Values.ToArray();
        }

        protected virtual void PostParse(Dictionary<K, T> configs) {
        }

        private void Load(ConfigRequestBase request, string path, bool loadAsync) {
            ConfigManager.FileLoader.LoadFile(path, false, loadAsync, request);
        }

        private void ParseFile(ConfigRequestBase request, object data) {
            Dictionary<K, T> result;
            // A custom D is built per file so its result dictionary starts empty. The dummy type
            // routes instead to CsvHelper with keyName.
            if (typeof(D) != typeof(DummyKeyCsvDeserializer<T, K>)) {
                D deserializer = new D();
                deserializer.Deserialize(data);
                result = deserializer.Result;
            }
            else {
                result = CsvHelper.Deserialize<T, K>((string) data, keyName);
            }

            request.EndParsing(result);
        }
    }
    
    // 无效率优势
    public class KeyCsvParser<T, K> : KeyCsvParser<T, K, DummyKeyCsvDeserializer<T, K>> where T : IConfig {
    }
}
