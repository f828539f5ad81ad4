/*
 * Loads a square CSV table into a two-level dictionary, so a value can be looked up by a row key
 * and a column key. A subclass carries BivariateTableConfigAttribute, which gives the file path,
 * the header of the column that holds row keys, and the phases it loads in. Initialize reads that
 * attribute and checks the generic types, and it must run before Parse. Parse queues a job that
 * loads the file through Load and turns the text into the dictionary in ParseFile. The job then
 * stores the dictionary in configs and calls the PostParse hook, after which Get can answer
 * lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Config.Parser
{
    /// <summary>
    /// 表示一个二维表配置类型的属性描述
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class BivariateTableConfigAttribute : Attribute
    {
        /// <summary>
        /// 二维表Csv路径
        /// </summary>
        public string Path { get; private set; }
        /// <summary>
        /// 二维表列
        /// </summary>
        public string KeyName { get; private set; }
        /// <summary>
        /// 加载阶段
        /// </summary>
        public ParsePhase LoadPhases { get; private set; }

        /// <summary>
        /// 创建一个表示二维表配置类型的属性描述
        /// </summary>
        /// <param name="path">二维表Csv路径</param>
        /// <param name="keyName">二维表列</param>
        public BivariateTableConfigAttribute(string path, string keyName, ParsePhase loadPhases = ParsePhase.None)
        {
            Path = path;
            KeyName = keyName;
            LoadPhases = loadPhases;
        }
    }

    public abstract class BivariateTableParser<T, K> : ParserBase
    {
        protected BivariateTableConfigAttribute configAttr;
        /// <summary>
        /// The outer key is the row key and the inner key is the column key. This stays null until
        /// the queued job finishes, so Get needs a completed parse.
        /// </summary>
        protected Dictionary<K, Dictionary<K, T>> configs;

        public override void Initialize(ConfigManager manager)
        {
            base.Initialize(manager);

            configAttr = GetType().GetCustomAttribute<BivariateTableConfigAttribute>();
            if (configAttr == null)
            {
                throw new Exception("类型没有添加BivariateTableConfigAttribyte: " + GetType());
            }

            // These checks run once at setup, so an unsupported K or T fails here rather than
            // partway through reading a file.
            if (typeof(K) != typeof(string) && !typeof(K).IsEnum)
            {
                throw new NotSupportedException("K只支持string和枚举类型");
            }
            if (typeof(T) != typeof(string) && !typeof(T).IsPrimitive && !typeof(T).IsEnum)
            {
                throw new NotSupportedException("T只支持string、基本类型和枚举类型");
            }
        }

        public override ConfigRequest Parse(ParsePhase phase, bool loadAsync = true)
        {
            // The phases combine as flags. A parser whose LoadPhases shares no bit with the
            // requested phase is skipped, and the caller gets null instead of a request.
            if ((configAttr.LoadPhases & phase) == 0)
            {
                return null;
            }

            var request = new ConfigRequest();
            string path = ConfigManager.RootDir + configAttr.Path;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, obj =>
            {
                configs = (Dictionary<K, Dictionary<K, T>>)obj;
                PostParse(configs);
            }));
            return request;
        }

        public T Get(K key0, K key1)
        {
            // Returns default(T) when either key is missing, so a missing entry and a stored
            // default value look the same.
            if (configs.TryGetValue(key0, out var subConfigs) && subConfigs.TryGetValue(key1, out var config))
            {
                return config;
            }

            return default;
        }

        protected virtual void PostParse(Dictionary<K, Dictionary<K, T>> configs)
        {
        }

        private void Load(ConfigRequestBase request, string path, bool loadAsync)
        {
            ConfigManager.FileLoader.LoadFile(path, false, loadAsync, request);
        }

        private void ParseFile(ConfigRequestBase request, object data)
        {
            var table = Helper.CsvHelper.Deserialize((string)data, out var headColumns);
            var result = new Dictionary<K, Dictionary<K, T>>();
            var keyIndex = Array.IndexOf(headColumns, configAttr.KeyName);
            if (keyIndex < 0)
            {
                throw new Exception("二维表的列不包含键值: " + configAttr.KeyName);
            }
            // The table must be square: one key column plus one column per data row. For example,
            // headers Id,A,B with rows (A,1,2) and (B,3,4) pass, because 3 columns equal 2 rows
            // plus 1.
            if (headColumns.Length != table.Length + 1)
            {
                throw new Exception("二维表的行与列数量不匹配");
            }

            var keys = new string[table.Length];
            var indexMap = new int[table.Length];
            for (var i = 0; i < table.Length; i++)
            {
                var key = table[i][keyIndex];
                // A key cell wrapped in double quotes is unwrapped so that it can match a header
                // name exactly.
                if (key.StartsWith("\"") && key.EndsWith("\""))
                {
                    key = key.Substring(1, key.Length - 2);
                }

                // Each row key must also name a column other than the key column. indexMap[i]
                // holds that column's index, so columns may appear in a different order from rows.
                indexMap[i] = Array.IndexOf(headColumns, key);
                if (indexMap[i] < 0 || indexMap[i] == keyIndex)
                {
                    throw new Exception("二维表的行与列不匹配: " + key);
                }
                keys[i] = key;
            }

            var keyParser = Helper.CsvHelper.CreateTypeParser(typeof(K));
            var typeParser = Helper.CsvHelper.CreateTypeParser(typeof(T));

            // Keys are converted to K once and reused for both the outer and the inner
            // dictionaries.
            var parsedKeys = keys.Select(x => (K)keyParser(typeof(K), x)).ToArray();
            for (var i = 0; i < table.Length; i++)
            {
                var row = table[i];
                var subResult = new Dictionary<K, T>();
                for (var j = 0; j < keys.Length; j++)
                {
                    var index = indexMap[j];
                    var col = row[index];
                    // Reads the cell in row i under the column named by row key j. With the
                    // example above, result[A][B] is 2 and result[B][A] is 3. A repeated row key
                    // makes Dictionary.Add throw.
                    var config = (T)typeParser(typeof(T), col);
                    subResult.Add(parsedKeys[j], config);
                }
                result.Add(parsedKeys[i], subResult);
            }

            request.EndParsing(result);
        }
    }
}
