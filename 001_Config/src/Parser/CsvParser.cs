/*
 * Parsers that load a whole file and produce either an array of rows or a single custom object.
 * Each Parse checks the requested phase against LoadPhases, queues a job that loads RootDir plus
 * Path through Load, and converts the data in ParseFile. It then keeps the result in a field and
 * calls the PostParse hook. The ParseSingle and ParseSingleGeneric forms load RootDir plus Path
 * plus a given file name, run PostParse, and return the result through the request or callback.
 * They never replace the stored result, so Get keeps returning what Parse loaded.
 */
using System;

namespace Config.Parser
{
    /// <summary>
    /// 表示一个指示配置键值的属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class CsvKeyAttribute : Attribute
    {
    }

    /// <summary>
    /// D chooses how rows are read. The default DummyCsvDeserializer routes to CsvHelper's generic
    /// reader, and any other D is a hand-written row processor.
    /// </summary>
    public class CsvParser<T, D> : ParserBase<T>, ISupportParseSingle, ISupportParseSingle<T[]> where D : CsvDeserializer<T>, new() where T : IConfig
    {
        /// <summary>
        /// Set only by the completion callback in Parse, and null until then.
        /// </summary>
        protected T[] configs;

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
                configs = (T[])obj;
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

        public ConfigRequest<T[]> ParseSingleGeneric(string file, bool loadAsync = true)
        {
            return ParseSingleGenericInternal(file, null, loadAsync);
        }

        public void ParseSingleGeneric(string file, Action<T[]> callback, bool loadAsync = true)
        {
            ParseSingleGenericInternal(file, callback, loadAsync);
        }

        private ConfigRequest ParseSingleInternal(string file, Action<object> callback, bool loadAsync)
        {
            var request = new ConfigRequest();
            // The callback is attached before the job is queued, so it is in place whenever the
            // job finishes.
            request.Finished += callback;
            var path = ConfigManager.RootDir + configAttr.Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, obj =>
            {
                PostParse((T[])obj);
            }));
            return request;
        }

        private ConfigRequest<T[]> ParseSingleGenericInternal(string file, Action<T[]> callback, bool loadAsync)
        {
            var request = new ConfigRequest<T[]>();
            request.Finished += callback;
            var path = ConfigManager.RootDir + configAttr.Path + file;
            // PostParse itself is the completion step here, so a single file's result goes through
            // the hook but is never stored.
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, PostParse));
            return request;
        }

        public T[] Get()
        {
            return configs;
        }

        protected virtual void PostParse(T[] configs)
        {
        }

        private void Load(ConfigRequestBase request, string path, bool loadAsync)
        {
            ConfigManager.FileLoader.LoadFile(path, false, loadAsync, request);
        }

        private void ParseFile(ConfigRequestBase request, object data)
        {
            T[] result;
            // DummyCsvDeserializer throws when used, so it is never instantiated; its type only
            // marks that CsvHelper should map rows onto T.
            if (typeof(D) != typeof(DummyCsvDeserializer<T>))
            {
                // A new D per file keeps rows from earlier parses out of this result, since
                // CsvDeserializer collects rows in an instance list.
                var deserializer = new D();
                deserializer.Deserialize(data);
                result = deserializer.Result;
            }
            else
            {
                result = Helper.CsvHelper.Deserialize<T>((string)data);
            }
            request.EndParsing(result);
        }
    }

    /// <summary>
    /// Uses the dummy deserializer, so rows are always read through CsvHelper.Deserialize&lt;T&gt;.
    /// </summary>
    public class CsvParser<T> : CsvParser<T, DummyCsvDeserializer<T>> where T : IConfig
    {
    }

    /// <summary>
    /// Loads one file into a single T through a custom deserializer D.
    /// </summary>
    public class CustomDataParser<T, D> : ParserBase<T>, ISupportParseSingle, ISupportParseSingle<T> where D : ICustomDataDeserializer<T>, new() where T : IConfig
    {
        /// <summary>
        /// Created once in Initialize and shared by every parse this parser starts. Its IsBinary
        /// decides how the file is loaded.
        /// </summary>
        protected D deserializer;
        protected T config;

        public override void Initialize(ConfigManager manager)
        {
            base.Initialize(manager);
            deserializer = new D();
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
                config = (T)obj;
                PostParse(config);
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

        public ConfigRequest<T> ParseSingleGeneric(string file, bool loadAsync = true)
        {
            return ParseSingleGenericInternal(file, null, loadAsync);
        }

        public void ParseSingleGeneric(string file, Action<T> callback, bool loadAsync = true)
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
                PostParse((T)obj);
            }));
            return request;
        }

        private ConfigRequest<T> ParseSingleGenericInternal(string file, Action<T> callback, bool loadAsync)
        {
            var request = new ConfigRequest<T>();
            request.Finished += callback;
            var path = ConfigManager.RootDir + configAttr.Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, PostParse));
            return request;
        }

        public T Get()
        {
            return config;
        }

        protected virtual void PostParse(T config)
        {
        }

        private void Load(ConfigRequestBase request, string path, bool loadAsync)
        {
            // The CSV parsers always pass false as the second LoadFile argument. Here the
            // deserializer's IsBinary decides it instead.
            ConfigManager.FileLoader.LoadFile(path, deserializer.IsBinary, loadAsync, request);
        }

        private void ParseFile(ConfigRequestBase request, object data)
        {
            // Deserialize returns the finished T directly, unlike the CSV deserializers, whose
            // output is read from Result.
            var result = deserializer.Deserialize(data);
            request.EndParsing(result);
        }
    }
}
