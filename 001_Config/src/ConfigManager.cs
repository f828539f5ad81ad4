/*
 * Drives config parsing in two ordered phases, Launch then Game, guarded by the status checks in
 * Parse. Each registered parser returns a ConfigRequest whose job arrives through AddJob. Update,
 * called by Unity each frame or spun by Wait, dequeues jobs and starts loading them. Later status
 * changes on each request then move its job on to parsing and then to post-parsing. Parsing runs
 * on the worker ThreadPool when async parsing is on. Once the whole batch finishes, each parser's
 * PostParse runs, and listeners receive progress 1 and the finished phase. Instance, Binder and
 * ThreadPool are static state that is reset when the active manager is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Config
{
	/// <summary>
	/// 配置文件解析管理器
	/// </summary>
	public class ConfigManager : MonoBehaviour
	{
		/// <summary>
		/// Holds jobs waiting to be loaded; Update drains it on whichever thread calls Update.
		/// </summary>
		private readonly ConcurrentQueue<IConfigParseJob> loadQueue = new ConcurrentQueue<IConfigParseJob>();
		
		/// <summary>
		/// Default root directory, used when Initialize receives an empty one.
		/// </summary>
		[SerializeField]
		private string rootDir = string.Empty;

		private Action<float> progressListener;
		private Action<ParsePhase> parseFinishedListener;
		
		private ConfigBatchRequest batchRequest;
		private bool supportAsyncParsing = false;
		private ConfigManagerStatus status;
		private IFileLoader fileLoader;

		public static ConfigManager Instance { get; private set; }
		public string RootDir => rootDir;
		public ConfigManagerStatus Status => status;
		public IFileLoader FileLoader => fileLoader;
		
		/// <summary>
		/// Only the active instance tears down the shared Binder and worker threads, so destroying
		/// a second manager does not disturb the first.
		/// </summary>
		private void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
				
				Binder.Reset();
				ThreadPool.Shutdown();
			}
		}
		
		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="rootDir">配置根目录</param>
		/// <param name="supportAsyncParsing">是否支持异步解析，开启后要求解析类只读写线程安全的资源</param>
		public void Initialize(string rootDir = "", bool supportAsyncParsing = true)
		{
			// A custom IFileLoader must be bound in Binder before this call, because the default
			// is bound only when nothing is bound yet. Worker threads start only when async
			// parsing is enabled.
			Instance = this;
			
			InitializeCommon(rootDir);
			if (!Binder.HasBind<IFileLoader>())
			{
				Binder.BindAsSingleton<IFileLoader, DefaultFileLoader>();
			}
			fileLoader = Binder.GetInstance<IFileLoader>();
			fileLoader.Initialize(this);
			
			this.supportAsyncParsing = supportAsyncParsing;
			if (supportAsyncParsing)
			{
				ThreadPool.Initialize();
			}
		}

		/// <summary>
		/// 增加解析进度监听器
		/// </summary>
		/// <param name="listener"></param>
		public void RegisterProgressListener(Action<float> listener)
		{
			// Removing the listener before adding it keeps a repeated registration from invoking
			// it twice.
			progressListener -= listener;
			progressListener += listener;
		}

		/// <summary>
		/// 移除解析进度监听器
		/// </summary>
		/// <param name="listener"></param>
		public void UnregisterProgressListener(Action<float> listener)
		{
			progressListener -= listener;
		}
		
		/// <summary>
		/// 增加解析完成监听器
		/// </summary>
		/// <param name="listener"></param>
		public void RegisterParseFinishedListener(Action<ParsePhase> listener)
		{
			parseFinishedListener -= listener;
			parseFinishedListener += listener;
		}
		
		/// <summary>
		/// 移除解析完成监听器
		/// </summary>
		/// <param name="listener"></param>
		public void UnregisterParseFinishedListener(Action<ParsePhase> listener)
		{
			parseFinishedListener -= listener;
		}

		/// <summary>
		/// A throwing listener is logged rather than propagated, so the parse coroutine keeps
		/// going. Callers check for null first.
		/// </summary>
		private void InvokeProgressListener(float progress)
		{
			try
			{
				progressListener(progress);
			}
			catch (Exception e)
			{
				Log.Error(e, "调用进度监听器失败");
			}
		}
		
		private void InvokeParseFinishedListener(ParsePhase phase)
		{
			try
			{
				parseFinishedListener(phase);
			}
			catch (Exception e)
			{
				Log.Error(e, "调用解析完成监听器失败");
			}
		}

		/// <summary>
		/// 解析配置
		/// </summary>
		/// <param name="phase">要解析的阶段</param>
		/// <returns></returns>
		public IEnumerator Parse(ParsePhase phase, bool loadAsync = true)
		{
			// Phases must run in order: Launch only from Waiting, and Game only from
			// BeforeParsingGame. Any other phase, or a repeated phase, throws before any work
			// starts.
			if (phase == ParsePhase.Launch)
			{
				if (status != ConfigManagerStatus.Waiting)
				{
					throw new Exception($"当前状态不支持该解析阶段: {Status}");
				}
				status = ConfigManagerStatus.ParsingLaunch;
			}
			else if (phase == ParsePhase.Game)
			{
				if (status != ConfigManagerStatus.BeforeParsingGame)
				{
					throw new Exception($"当前状态不支持该解析阶段: {Status}");
				}
				status = ConfigManagerStatus.ParsingGame;
			}
			else
			{
				throw new Exception($"不支持的解析阶段: {phase}");
			}

			// Parsers that return null, or that throw, are left out of this batch and of the later
			// PostParse pass.
			var requests = ParseInternal(phase, loadAsync, out var parsers);
			batchRequest = new ConfigBatchRequest(requests);
			// The coroutine suspends here until every request reaches Finish.
			yield return batchRequest;
			batchRequest = null;
			
			// Runs only after the whole batch has finished.
			PostParse(parsers);
			
			if (status == ConfigManagerStatus.ParsingLaunch)
			{
				status = ConfigManagerStatus.BeforeParsingGame;
			}
			else if (status == ConfigManagerStatus.ParsingGame)
			{
				status = ConfigManagerStatus.ParsePhaseFinished;
			}
			
			if (progressListener != null)
			{
				InvokeProgressListener(1);
			}
			
			if (parseFinishedListener != null)
			{
				InvokeParseFinishedListener(phase);
			}
		}

		/// <summary>
		/// 等待解析完成
		/// </summary>
		/// <param name="requests"></param>
		public void Wait(params ConfigRequest[] requests)
		{
			// Blocks the caller by calling Update in a loop instead of yielding frames, so the
			// given requests must be able to progress without the frame loop. Reload uses it with
			// synchronous loading.
			if (requests.Length == 0)
			{
				return;
			}
			
			while (true)
			{
				var completed = true;
				for (var i = 0; i < requests.Length; i++)
				{
					if (requests[i].Status != ParseStatus.Finish)
					{
						completed = false;
						break;
					}
				}
				if (completed)
				{
					break;
				}
				
				Update();
			}
		}
		
		/// <summary>
		/// Starts loading every queued job, then reports batch progress while a batch is active.
		/// </summary>
		private void Update()
		{
			while (loadQueue.TryDequeue(out var job))
			{
				LoadJob(job);
			}
			
			if (batchRequest != null && progressListener != null)
			{
				InvokeProgressListener(batchRequest.Progress);
			}
		}

		#region 解析器管理

		/// <summary>
		/// One parser instance per concrete parser type, which is also the lookup key.
		/// </summary>
		private Dictionary<Type, IParser> parsers = new Dictionary<Type, IParser>();

		/// <summary>
		/// 注册解析器
		/// </summary>
		/// <param name="assemblies"></param>
		public void RegisterAssemblies(params Assembly[] assemblies)
		{
			// Collects only concrete IParser types that are not open generic definitions.
			var types = assemblies.Select(x => {
				return x.GetTypes().Where(y => {
					return typeof(IParser).IsAssignableFrom(y) 
						&& !y.IsAbstract 
						&& !y.IsGenericTypeDefinition;
				});
			}).SelectMany(x => x).ToArray();
			RegisterTypes(types);
		}

		/// <summary>
		/// 注册解析器
		/// </summary>
		/// <param name="types"></param>
		public void RegisterTypes(Type[] types)
		{
			foreach (var type in types)
			{
				try
				{
					// A duplicate type is warned about and skipped. A constructor or Initialize
					// that throws is logged, and that type stays unregistered because Add comes
					// last.
					if (parsers.ContainsKey(type))
					{
						Log.Warn("解析器重复注册: {0}", type);
						continue;
					}
					
					var parser = Activator.CreateInstance(type) as IParser;
					parser.Initialize(this);
					parsers.Add(type, parser);
				}
				catch (Exception e)
				{
					Log.Error(e, "解析器注册失败: {0}", type);
				}
			}
		}

		/// <summary>
		/// 注册解析器
		/// </summary>
		/// <typeparam name="T"></typeparam>
		public void RegisterType<T>()
			where T : IParser, new()
		{
			if (parsers.ContainsKey(typeof(T)))
			{
				Log.Warn("解析器重复注册: {0}", typeof(T));
				return;
			}
			
			try
			{
				var parser = Activator.CreateInstance<T>();
				parser.Initialize(this);
				parsers.Add(typeof(T), parser);
			}
			catch (Exception e)
			{
				Log.Error(e, "解析器注册失败: {0}", typeof(T));
			}
		}

		/// <summary>
		/// 获取解析器
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public T GetParser<T>()
			where T : IParser
		{
			// Returns default, which is null for reference types, when T was never registered.
			if (parsers.TryGetValue(typeof(T), out var parser))
			{
				return (T)parser;
			}
			return default;
		}
		
		/// <summary>
		/// 获取解析器
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public IParser GetParser(Type type)
		{
			if (parsers.TryGetValue(type, out var parser))
			{
				return parser;
			}
			return null;
		}

		#endregion

		/// <summary>
		/// 重新加载配置文件
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="phase"></param>
		public void Reload<T>(ParsePhase phase)
			where T : IParser
		{
			Reload(typeof(T), phase);
		}
		
		/// <summary>
		/// 重新加载配置文件
		/// </summary>
		/// <param name="type"></param>
		/// <param name="phase"></param>
		public void Reload(Type type, ParsePhase phase)
		{
			// Reload can only replace a parser type that is already registered.
			if (!parsers.ContainsKey(type))
			{
				throw new InvalidOperationException($"Parser不存在，无法重新加载: {type}");
			}
			
			// Builds a fresh parser, loads it synchronously and waits for it, then runs PostParse.
			// The old parser stays in the dictionary until the swap below.
			var parser = Activator.CreateInstance(type) as IParser;
			parser.Initialize(this);
			var request = parser.Parse(phase, false);
			
			Wait(request);
			
			parser.PostParse();
			
			// Replaces the whole dictionary instead of editing it in place, so any holder or
			// enumerator of the old dictionary sees no change.
			var dictionary = new Dictionary<Type, IParser>(parsers);
			dictionary[type] = parser;
			parsers = dictionary;
		}

		public void AddJob(IConfigParseJob job)
		{
			// Subscribing before enqueueing ensures the manager sees every status change of the
			// request, starting with StartLoading in LoadJob.
			job.Request.StatusChanged += OnStatusChanged;
			loadQueue.Enqueue(job);
		}
		
		private void InitializeCommon(string rootDir)
		{
			// An empty argument falls back to the serialized rootDir. A non-empty result always
			// ends with '/', for example "Config" becomes "Config/".
			if (string.IsNullOrEmpty(rootDir))
			{
				rootDir = this.rootDir;
			}
			
			if (!string.IsNullOrEmpty(rootDir))
			{
				this.rootDir = rootDir.EndsWith("/") ? rootDir : rootDir + '/';
			}
			else
			{
				this.rootDir = string.Empty;
			}
		}

		private ConfigRequest[] ParseInternal(ParsePhase phase, bool loadAsync, out List<IParser> parsingParsers)
		{
			var requests = new List<ConfigRequest>();
			parsingParsers = new List<IParser>();
			
			// A parser whose Parse throws is logged and skipped; the remaining parsers still run.
			foreach (var kv in parsers)
			{
				var parser = kv.Value;
				try
				{
					var request = parser.Parse(phase, loadAsync);
					if (request != null)
					{
						requests.Add(request);
						parsingParsers.Add(parser);
					}
				}
				catch (Exception e)
				{
					Log.Error(e, "解析配置文件失败: " + parser.GetType());
				}
			}
			
			return requests.ToArray();
		}

		private void OnStatusChanged(ConfigRequestBase request)
		{
			// Loaded triggers parsing, either on a worker thread or inline on the thread that
			// ended loading. Parsed triggers post-parsing on the thread that ended parsing. All
			// other statuses are ignored here.
			switch (request.Status)
			{
				case ParseStatus.Loaded:
					if (supportAsyncParsing)
					{
						ThreadPool.QueueUserWorkItem(job => ParseJob((IConfigParseJob)job), request.Job);
						break;
					}
					ParseJob(request.Job);
					break;
				case ParseStatus.Parsed:
					PostParseJob(request.Job);
					break;
			}
		}

		private void LoadJob(IConfigParseJob job)
		{
			try
			{
				// The Loading status this raises is ignored. The pipeline continues once the load
				// delegate calls EndLoading, now or from a later callback.
				job.Request.StartLoading();
				job.Load();
			}
			catch (Exception e)
			{
				Log.Error(e, "加载配置文件失败: " + job.File);
				job.Request.Finish(false);
			}
		}
		
		private void ParseJob(IConfigParseJob job)
		{
			try
			{
				// Null loaded data, such as an asset DefaultFileLoader could not find, finishes
				// the request as failed without parsing.
				if(job.Request.LoadedData == null)
				{
					Log.Error("加载配置文件失败: " + job.File);
					job.Request.Finish(false);
					return;
				}
				
				job.Request.StartParsing();
				job.Parse();
			}
			catch (Exception e)
			{
				Log.Error(e, "解析配置文件失败: " + job.File);
				job.Request.Finish(false);
			}
		}
		
		private void PostParseJob(IConfigParseJob job)
		{
			try
			{
				job.PostParse();
				// Any failure in load, parse or post-parse ends in Finish(false), so every request
				// still reaches Finish and its batch stops waiting.
				job.Request.Finish();
			}
			catch (Exception e)
			{
				Log.Error(e, "解析配置文件失败: " + job.File);
				job.Request.Finish(false);
			}
		}

		/// <summary>
		/// Calls to this method are left out of builds that do not define the DEBUG symbol.
		/// </summary>
		[Conditional("DEBUG")]
		private void ValidateParsers(List<IParser> parsers)
		{
			foreach (var parser in parsers)
			{
				try
				{
					parser.Validate();
				}
				catch (Exception e)
				{
					Log.Error(e, "解析器验证失败: " + parser.GetType());
				}
			}
		}

		/// <summary>
		/// Each parser's PostParse is isolated, so one failure is logged and the others still run.
		/// </summary>
		private void PostParse(List<IParser> parsers)
		{
			foreach (var parser in parsers)
			{
				try
				{
					parser.PostParse();
				}
				catch (Exception e)
				{
					Log.Error(e, "解析器后处理失败: " + parser.GetType());
				}
			}
		}
	}
}
