/*
 * Loads a CSV file into a two-level dictionary keyed by two members of each row, so a row is found
 * by a primary key and a secondary key. Initialize finds the two key members on T through the
 * CsvKeyAttribute and ExtraCsvKeyAttribute markers, and it must succeed before any parse. Parse
 * stores the dictionary in configs and calls PostParse. The ParseSingle forms only pass a file's
 * result to PostParse and to the caller. Unless a custom D is given, CsvHelper builds the
 * dictionary from the two member names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Config.Parser
{
    /// <summary>
    /// Throws on use. Its type only tells ParseFile to use CsvHelper with the key member names.
    /// </summary>
    public sealed class DummyDoubleKeyCsvDeserializer<T, K0, K1> : DoubleKeyCsvDeserializer<T, K0, K1> where T : IConfig
    {
        public override void Initialize(string[] columnNames)
        {
            throw new NotSupportedException();
        }

        public override void Process(string[] columns)
        {
            throw new NotSupportedException();
        }
    }

    public abstract class DoubleKeyCsvDeserializer<T, K0, K1> : CsvDeserializerBase<Dictionary<K0, Dictionary<K1, T>>> where T : IConfig
    {
        /// <summary>
        /// The outer key is the primary key and the inner key is the secondary key. Result returns
        /// this same instance.
        /// </summary>
        protected Dictionary<K0, Dictionary<K1, T>> result = new Dictionary<K0, Dictionary<K1, T>>();

        public override Dictionary<K0, Dictionary<K1, T>> Result => result;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class ExtraCsvKeyAttribute : Attribute
    {
    }

    public class DoubleKeyCsvParser<T, K0, K1, D> : ParserBase<T>, ISupportParseSingle, ISupportParseSingle<Dictionary<K0, Dictionary<K1, T>>>
        where T : IConfig where D : DoubleKeyCsvDeserializer<T, K0, K1>, new()
    {
        protected string key0Name;
        protected string key1Name;
        protected Dictionary<K0, Dictionary<K1, T>> configs;

        public override void Initialize(ConfigManager manager)
        {
            base.Initialize(manager);

            // Only public properties are searched, and the loop never breaks, so the last marked
            // property wins. A property carrying both markers counts only as the primary key.
            foreach (var prop in typeof(T).GetProperties())
            {
                if (prop.GetCustomAttribute<CsvKeyAttribute>() != null)
                {
                    key0Name = prop.Name;
                }
                else if (prop.GetCustomAttribute<ExtraCsvKeyAttribute>() != null)
                {
                    key1Name = prop.Name;
                }
            }

            if (string.IsNullOrEmpty(key0Name) || string.IsNullOrEmpty(key1Name))
            {
                // Fields are searched only for a key that is still missing, and there the first
                // marked field wins. A key already found on a property is never replaced.
                foreach (var field in typeof(T).GetFields())
                {
                    if (string.IsNullOrEmpty(key0Name) && field.GetCustomAttribute<CsvKeyAttribute>() != null)
                    {
                        key0Name = field.Name;
                    }
                    else if (string.IsNullOrEmpty(key1Name) && field.GetCustomAttribute<ExtraCsvKeyAttribute>() != null)
                    {
                        key1Name = field.Name;
                    }
                }
            }

            // Both keys are required. A T marked only with CsvKeyAttribute fails here, whereas
            // KeyCsvParser needs only that marker.
            if (string.IsNullOrEmpty(key0Name) || string.IsNullOrEmpty(key1Name))
            {
                throw new Exception("类型的属性没有CsvKeyAttribute或者ExtraCsvKeyAttribute，无法解析: " + typeof(T));
            }
        }

        public override ConfigRequest Parse(ParsePhase phase, bool loadAsync = true)
        {
            if ((configAttr.LoadPhases & phase) == 0)
            {
                return null;
            }

            var request = new ConfigRequest();
            var path = ConfigManager.RootDir + configAttr.Path;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, obj =>
            {
                configs = (Dictionary<K0, Dictionary<K1, T>>)obj;
                PostParse(configs);
            }));
            return request;
        }

        public ConfigRequest ParseSingle(string file, bool loadAsync = true)
        {
            return ParseSingleInternal(file, null, loadAsync);
        }

        public void ParseSingle(string file, Action<object> callback, bool loadAsync = true)
        {
            ParseSingleInternal(file, callback, loadAsync);
        }

        public ConfigRequest<Dictionary<K0, Dictionary<K1, T>>> ParseSingleGeneric(string file, bool loadAsync = true)
        {
            return ParseSingleGenericInternal(file, null, loadAsync);
        }

        public void ParseSingleGeneric(string file, Action<Dictionary<K0, Dictionary<K1, T>>> callback, bool loadAsync = true)
        {
            ParseSingleGenericInternal(file, callback, loadAsync);
        }

        private ConfigRequest ParseSingleInternal(string file, Action<object> callback, bool loadAsync)
        {
            var request = new ConfigRequest();
            request.Finished += callback;
            var path = ConfigManager.RootDir + configAttr.Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, obj =>
            {
                PostParse((Dictionary<K0, Dictionary<K1, T>>)obj);
            }));
            return request;
        }

        private ConfigRequest<Dictionary<K0, Dictionary<K1, T>>> ParseSingleGenericInternal(string file, Action<Dictionary<K0, Dictionary<K1, T>>> callback, bool loadAsync)
        {
            var request = new ConfigRequest<Dictionary<K0, Dictionary<K1, T>>>();
            request.Finished += callback;
            var path = ConfigManager.RootDir + configAttr.Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, PostParse));
            return request;
        }

        public T Get(K0 key0, K1 key1)
        {
            // Returns default(T) for a missing primary or secondary key. configs must already have
            // been set by Parse.
            if (configs.TryGetValue(key0, out var subConfigs) && subConfigs.TryGetValue(key1, out var config))
            {
                return config;
            }

            return default;
        }

        /// <summary>
        /// Flattens every inner dictionary into one new array. Its order follows dictionary
        /// enumeration, which is not guaranteed.
        /// </summary>
        public T[] GetAll()
        {
            var result = new List<T>();
            foreach (var pair in configs)
            {
                result.AddRange(pair.Value.Values.ToArray());
            }

            return result.ToArray();
        }

        protected virtual void PostParse(Dictionary<K0, Dictionary<K1, T>> configs)
        {
        }

        private void Load(ConfigRequestBase request, string path, bool loadAsync)
        {
            ConfigManager.FileLoader.LoadFile(path, false, loadAsync, request);
        }

        private void ParseFile(ConfigRequestBase request, object data)
        {
            Dictionary<K0, Dictionary<K1, T>> result;

            if (typeof(D) != typeof(DummyDoubleKeyCsvDeserializer<T, K0, K1>))
            {
                // A custom D is built fresh for each file, so its dictionary starts empty.
                var deserializer = new D();
                deserializer.Deserialize(data);
                result = deserializer.Result;
            }
            else
            {
                // CsvHelper builds the dictionary from the key member names found in Initialize.
                result = Helper.CsvHelper.Deserialize<T, K0, K1>((string)data, key0Name, key1Name);
            }
            request.EndParsing(result);
        }
    }

    /// <summary>
    /// 用于解析双键CSV文件
    /// </summary>
    /// <typeparam name="T">配置类型</typeparam>
    /// <typeparam name="K0">配置主键类型</typeparam>
    /// <typeparam name="K1">配置次键类型</typeparam>
    public class DoubleKeyCsvParser<T, K0, K1> : DoubleKeyCsvParser<T, K0, K1, DummyDoubleKeyCsvDeserializer<T, K0, K1>> where T : IConfig
    {
    }
}
