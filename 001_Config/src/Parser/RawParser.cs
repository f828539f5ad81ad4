/*
 * Base for parsers that load one raw file, as text or bytes, and leave turning it into an object
 * to subclasses. Parse and ParseSingle build a request and join RootDir with the subclass's Path,
 * adding a file name for single loads. They queue a ConfigManager job with Load, the abstract
 * ParseFile and PostParse. RawParser<T> repeats these entry points for typed requests and routes
 * the untyped PostParse to a typed one with a cast.
 */
using System;
using Config.Helper;

namespace Config.Parser {
    // 解析原始二进制或字符串文件
    public abstract class RawParser : ParserBase, ISupportParseSingle {
        /// <summary>
        /// A flag set; Parse queues a load only when it shares at least one bit with the phase
        /// passed in.
        /// </summary>
        protected abstract ParsePhase ParsePhase { get; }

        protected abstract string Path { get; }

        /// <summary>
        /// Passed on as the loader's isBinary argument for both full and single loads.
        /// </summary>
        protected abstract bool IsBinary { get; }

        public override ConfigRequest Parse(ParsePhase phase, bool loadAsync = true) {
            // For example, ParsePhase 0b011 with phase 0b010 queues a load, while phase 0b100
            // returns null.
            if ((ParsePhase & phase) == 0) {
                return null;
            }

            ConfigRequest request = new ConfigRequest();
            string path = ConfigManager.RootDir + Path;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, PostParse));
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

        // 解析单个-内部实现
        private ConfigRequest ParseSingleInternal(string file, Action<object> callback, bool loadAsync) {
            ConfigRequest request = new ConfigRequest();
            // A null callback is skipped, so the request simply has no extra Finished subscriber.
            if (callback != null) {
                request.Finished += callback;
            }
            // Path acts as a prefix here, with the file name appended directly after it.
            string path = ConfigManager.RootDir + Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, PostParse));
            return request;
        }
        
        /// <summary>
        /// Private, so RawParser&lt;T&gt; declares its own copy; both forward to
        /// ConfigManager.FileLoader with the subclass's IsBinary.
        /// </summary>
        private void Load(ConfigRequestBase request, string path, bool async) {
            ConfigManager.FileLoader.LoadFile(path, IsBinary, async, request);
        }
        
        protected virtual void PostParse(object config) {
        }

        /// <summary>
        /// Gets the loader's data; RawCsvParser's version ends with request.EndParsing on the built
        /// object.
        /// </summary>
        protected abstract void ParseFile(ConfigRequestBase request, object data);
    }

    public abstract class RawParser<T> : RawParser, ISupportParseSingle<T> {
        /// <summary>
        /// Same phase check and path as the base; only the callback differs, casting the result to
        /// T first.
        /// </summary>
        public override ConfigRequest Parse(ParsePhase phase, bool loadAsync = true) {
            if ((ParsePhase & phase) == 0) {
                return null;
            }

            ConfigRequest request = new ConfigRequest();
            string path = ConfigManager.RootDir + Path;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, (obj) => {
                PostParse((T)obj);
            }));
            return request;
        }
        
        // 解析单个 - 泛型
        public ConfigRequest<T> ParseSingleGeneric(string file, bool loadAsync = true) {
            return ParseSingleGenericInternal(file, null, loadAsync);
        }

        // 解析单个 - 泛型
        public void ParseSingleGeneric(string file, Action<T> callback, bool loadAsync = true) {
            ParseSingleGenericInternal(file, callback, loadAsync);
        }

        // 解析单个-内部实现-泛型
        private ConfigRequest<T> ParseSingleGenericInternal(string file, Action<T> callback, bool loadAsync) {
            ConfigRequest<T> request = new ConfigRequest<T>();
            request.Finished += callback;
            string path = ConfigManager.RootDir + Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, ParseFile, PostParse));
            return request;
        }

        /// <summary>
        /// Lets the untyped entry points also reach PostParse(T); a non-null result of another type
        /// throws InvalidCastException.
        /// </summary>
        protected override void PostParse(object config) {
            PostParse((T) config);
        }

        /// <summary>
        /// Empty typed hook for subclasses.
        /// </summary>
        protected virtual void PostParse(T config) {
        }

        /// <summary>
        /// Same as the base Load, which is private and so not visible here.
        /// </summary>
        private void Load(ConfigRequestBase request, string path, bool async) {
            ConfigManager.FileLoader.LoadFile(path, IsBinary, async, request);
        }
    }
}
