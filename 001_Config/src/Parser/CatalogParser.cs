/*
 * Parses a catalog: a text file whose non-empty lines name child files, each of which is parsed,
 * with the results combined into one config. CatalogParser loads the catalog, builds a cache of
 * type C that holds the names and one result slot per name, and runs one CatalogChildParseJob per
 * child. Each job drives the enumerator that a subclass returns from ParseChildFile. The
 * enumerator adds files with Add and yields the job itself; the job parses those files through
 * ISupportParseSingle parsers, fills IntermediateResults and resumes the enumerator. When every
 * child job has reported, PostParse turns the cache into the object handed to the request.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Config.Parser
{
    /// <summary>
    /// 处理子文件解析的Job
    /// </summary>
    /// <typeparam name="T">子文件解析后的结果类型</typeparam>
    public class CatalogChildParseJob<T>
    {
        /// <summary>
        /// Receives Result when the enumerator ends, or default(T) after a logged failure.
        /// </summary>
        private readonly Action<T> finishCallback;
		private readonly bool loadAsync;
        /// <summary>
        /// Holds one slot per file of the current batch, in Add order, so the enumerator reads
        /// result i for the i-th file it added.
        /// </summary>
        private readonly List<object> intermediateResults;
        private readonly List<ISupportParseSingle> parsers;
        private readonly List<string> files;

        /// <summary>
        /// Counts the files of the current batch that are still being parsed. It is decremented
        /// atomically because parse callbacks may arrive on other threads.
        /// </summary>
        private int parsingCount;
        private IEnumerator ie;
        private T result;

        /// <summary>
        /// 解析的中间结果集
        /// </summary>
        public List<object> IntermediateResults => intermediateResults;

        /// <summary>
        /// 解析的最终结果
        /// </summary>
        public T Result => result;

        internal CatalogChildParseJob(Action<T> finishCallback, bool loadAsync)
        {
            this.finishCallback = finishCallback;
            this.loadAsync = loadAsync;
            intermediateResults = new List<object>();
            parsers = new List<ISupportParseSingle>();
            files = new List<string>();
        }

        /// <summary>
        /// 添加一个需要解析的文件
        /// </summary>
        /// <param name="parser">解析器</param>
        /// <param name="file">要解析的文件</param>
        public void Add(ISupportParseSingle parser, string file)
        {
            if (parser == null)
            {
                throw new ArgumentNullException(nameof(parser));
            }

            if (string.IsNullOrEmpty(file))
            {
                throw new ArgumentNullException(nameof(file));
            }

            parsers.Add(parser);
            files.Add(file);
        }

        /// <summary>
        /// 清空中间结果集
        /// </summary>
        public void ClearIntermediateResults()
        {
            intermediateResults.Clear();
        }

        /// <summary>
        /// 设置最终结果结果
        /// </summary>
        /// <param name="result">最终结果</param>
        public void SetResult(T result)
        {
            this.result = result;
        }

        /// <summary>
        /// Step treats a yielded value as a parse request only when it is this very job, so the
        /// enumerator must be the one built around this job.
        /// </summary>
        internal void Start(IEnumerator ie)
        {
            this.ie = ie;
            Step();
        }

        private void Parse()
        {
            var currentFile = string.Empty;
            try
            {
                if (parsers.Count == 0)
                {
                    throw new Exception("没有需要解析的文件");
                }

                var count = parsers.Count;
                parsingCount = count;
                // Slots are pre-filled with null so that each callback can write to its own index,
                // whatever order the results arrive in.
                intermediateResults.Clear();
                for (var i = 0; i < count; i++)
                {
                    intermediateResults.Add(null);
                }

                for (var i = 0; i < count; i++)
                {
                    // A for-loop variable is shared by every closure made in the loop, so each
                    // callback gets its own copy of the index.
                    var index = i;
                    currentFile = files[i];
                    parsers[i].ParseSingle(files[i], obj =>
                    {
                        intermediateResults[index] = obj;
                        // Only the callback that brings the count to zero resumes the enumerator,
                        // so the next step runs once, after all results of the batch are in.
                        if (Interlocked.Decrement(ref parsingCount) == 0)
                        {
                            try
                            {
                                Step();
                            }
                            catch (Exception e)
                            {
                                Log.Error(e, "解析文件失败：{0}", currentFile);
                                finishCallback(default);
                            }
                        }
                    }, loadAsync);
                }
            }
            catch (Exception e)
            {
                // A failure while starting the batch ends the job with default(T) instead of
                // resuming the enumerator.
                Log.Error(e, "解析文件失败：{0}", currentFile);
                finishCallback(default);
            }
        }

        private void Step()
        {
            // Each batch starts empty, so the files added before the enumerator's next yield form
            // exactly that batch.
            parsers.Clear();
            files.Clear();
            while (ie.MoveNext())
            {
                // Yielded values other than this job are ignored and the enumerator simply
                // advances. Yielding the job with no files added only clears the previous batch's
                // results.
                if (ie.Current == this)
                {
                    if (parsers.Count > 0)
                    {
                        Parse();
                        return;
                    }
                    intermediateResults.Clear();
                }
            }
            // Runs once the enumerator has no more steps. The callback receives the value given to
            // SetResult, or default(T) if SetResult was never called.
            finishCallback(result);
        }
    }

    /// <summary>
    /// 表示一个目录配置类型的属性描述
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CatalogConfigAttribute : Attribute
    {
        /// <summary>
        /// 配置目录地址
        /// </summary>
        public string Path { get; private set; }
        /// <summary>
        /// 加载阶段
        /// </summary>
        public ParsePhase LoadPhases { get; private set; }

        /// <summary>
        /// 创建一个表示目录配置类型的属性描述
        /// </summary>
        /// <param name="path">配置目录地址</param>
        public CatalogConfigAttribute(string path, ParsePhase loadPhases = ParsePhase.None)
        {
            // A non-empty path without an extension is taken as a directory and gets a trailing
            // slash so that file names can be appended. "Items" becomes "Items/", while "Items/"
            // and "list.txt" stay as given.
            if (!string.IsNullOrEmpty(path) && string.IsNullOrEmpty(System.IO.Path.GetExtension(path)))
            {
                Path = path.EndsWith("/") ? path : path + "/";
            }
            else
            {
                Path = path;
            }
            LoadPhases = loadPhases;
        }
    }

    /// <summary>
    /// Holds the shared state of one catalog parse. Configs[i] holds the result for Files[i], and
    /// ParsingCount drops to zero as the child jobs finish.
    /// </summary>
    public class CatalogCache<T>
    {
        /// <summary>
        /// 正在解析的文件计数器
        /// </summary>
        internal int ParsingCount;
        /// <summary>
        /// 配置请求
        /// </summary>
        internal ConfigRequestBase Request;

        /// <summary>
        /// 目录文件
        /// </summary>
        public string CatalogFile { get; set; }
        /// <summary>
        /// 记录所有个体配置文件名称
        /// </summary>
        public string[] Files { get; set; }
        /// <summary>
        /// 个体配置解析后的结果
        /// </summary>
        public T[] Configs { get; set; }
    }

    /// <summary>
    /// 用于解析目录配置文件
    /// </summary>
    /// <typeparam name="T">解析后的结果类型</typeparam>
    /// <typeparam name="C">解析过程使用的中间类型</typeparam>
    public abstract class CatalogParser<T, C> : ParserBase, ISupportParseSingle where C : CatalogCache<T>, new()
    {
        protected CatalogConfigAttribute configAttr;

        public override void Initialize(ConfigManager manager)
        {
            base.Initialize(manager);

            configAttr = GetType().GetCustomAttribute<CatalogConfigAttribute>();
            if (configAttr == null)
            {
                throw new Exception("类型没有添加CatalogConfigAttribute: " + GetType());
            }
        }

        /// <summary>
        /// Loads the catalog file itself from RootDir plus Path. No completion callback is passed,
        /// so the combined result reaches the caller only through the returned request and is not
        /// kept in this parser.
        /// </summary>
        public override ConfigRequest Parse(ParsePhase phase, bool loadAsync = true)
        {
            if ((configAttr.LoadPhases & phase) == 0)
            {
                return null;
            }

            var request = new ConfigRequest();
            var path = ConfigManager.RootDir + configAttr.Path;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, (req, data) => ParseCatalogFile(req, path, data), null));
            return request;
        }

        /// <summary>
        /// Loads RootDir plus Path plus file and reads it as a catalog too, so the file is itself a
        /// list of child files.
        /// </summary>
        public ConfigRequest ParseSingle(string file, bool loadAsync)
        {
            var request = new ConfigRequest();
            var path = ConfigManager.RootDir + configAttr.Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, (req, data) => ParseCatalogFile(req, path, data), null));
            return request;
        }

        /// <summary>
        /// This is the callback form that CatalogChildParseJob calls. Because CatalogParser is
        /// itself an ISupportParseSingle, a child job can hand files to another CatalogParser.
        /// </summary>
        public void ParseSingle(string file, Action<object> callback, bool loadAsync)
        {
            var request = new ConfigRequest();
            request.Finished += callback;
            var path = ConfigManager.RootDir + configAttr.Path + file;
            ConfigManager.AddJob(ConfigParseJobFactory.Create(request, path, loadAsync, Load, (req, data) => ParseCatalogFile(req, path, data), null));
        }

        /// <summary>
        /// 检测配置文件是否存在
        /// </summary>
        /// <param name="file">文件名</param>
        /// <returns>文件是否存在</returns>
        public bool Exists(string file)
        {
            var path = ConfigManager.RootDir + configAttr.Path + file;
            return ConfigManager.FileLoader.Exists(path);
        }

        protected virtual void PreParse(C cache)
        {
        }

        /// <summary>
        /// A subclass returns the enumerator that handles one child file. It adds files with
        /// job.Add, yields job to wait for them, reads job.IntermediateResults, and calls
        /// job.SetResult with the value kept for this child.
        /// </summary>
        protected abstract IEnumerator ParseChildFile(C cache, string file, CatalogChildParseJob<T> job);

        /// <summary>
        /// Builds the final object from the filled cache. An exception here is logged and ends the
        /// request as failed.
        /// </summary>
        protected abstract object PostParse(C cache);

        private void Load(ConfigRequestBase request, string file, bool loadAsync)
        {
            ConfigManager.FileLoader.LoadFile(file, false, loadAsync, request);
        }

        private void ParseCatalogFile(ConfigRequestBase request, string catalogFile, object data)
        {
            // Each line names one child file. Splitting on both CR and LF and dropping empty
            // entries copes with either line ending and with blank lines.
            var files = ((string)data).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            var cache = new C
            {
                CatalogFile = catalogFile,
                Files = files,
                Configs = new T[files.Length],
                ParsingCount = files.Length,
                Request = request
            };

            PreParse(cache);

			// Child files load in the same mode as the catalog's own job.
			var loadAsync = request.Job.LoadAsync;
            // An empty catalog starts no child job, so nothing would ever bring ParsingCount to
            // zero; PostParse therefore runs at once on empty arrays.
            if (files.Length == 0)
            {
                EndParsing(cache);
                return;
            }

            for (var i = 0; i < files.Length; i++)
            {
                ProcessChildFile(cache, files[i], i, loadAsync);
            }
        }

        private void ProcessChildFile(C cache, string file, int index, bool loadAsync)
        {
            // The captured index keeps results in catalog order even when children finish out of
            // order. Whichever child takes the count to zero runs EndParsing, and it runs once.
            var job = new CatalogChildParseJob<T>(config =>
            {
                cache.Configs[index] = config;
                if (Interlocked.Decrement(ref cache.ParsingCount) == 0)
                {
                    EndParsing(cache);
                }
            }, loadAsync);
            // Start advances the enumerator right away, until it yields this job with files to
            // parse or ends.
            job.Start(ParseChildFile(cache, file, job));
        }

        private void EndParsing(C cache)
        {
            try
            {
                var config = PostParse(cache);
                cache.Request.EndParsing(config);
            }
            catch (Exception e)
            {
                Log.Error(e, "解析配置文件失败: " + GetType());
                // Finish(false) reports failure instead of a result when PostParse or the
                // request's EndParsing throws.
                cache.Request.Finish(false);
            }
        }
    }
}
