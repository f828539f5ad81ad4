/*
 * Each job ties one request to a file and three delegates: load, parse and an optional post-parse.
 * ConfigManager calls Load, Parse and PostParse in turn as the request's status advances. The
 * generic job is identical but works with a typed request and typed parse and post-parse
 * delegates. Both job classes are internal, so the factory is the public way to create them.
 */
namespace Config
{
	internal class ConfigParseJob : IConfigParseJob
	{	
		private string file;
		private ConfigRequest request;
		private bool loadAsync;
		private LoadDelegate loadFunc;
		private ParseDelegate parseFunc;
		private PostParseDelegate postParseFunc;
		
		public string File => file;
		public ConfigRequestBase Request => request;
		public bool LoadAsync => loadAsync;

		/// <summary>
		/// The constructor stores itself as request.Job, which OnStatusChanged uses to find the job
		/// from a request. If several jobs are built for one request, the last one wins.
		/// </summary>
		public ConfigParseJob(ConfigRequest request, string file, bool loadAsync, LoadDelegate loadFunc, ParseDelegate parseFunc, PostParseDelegate postParseFunc = null)
		{
			this.request = request;
			this.file = file;
			this.loadAsync = loadAsync;
			this.loadFunc = loadFunc;
			this.parseFunc = parseFunc;
			this.postParseFunc = postParseFunc;
			
			// 添加引用
			this.request.Job = this;
		}

		public void Load()
		{
			// Parsing starts only after this delegate calls EndLoading on the request, either
			// directly or from a later callback.
			loadFunc(request, this.file, loadAsync);
		}

		public void Parse()
		{
			// Receives the raw loaded data; calling EndParsing with a result is what triggers
			// post-parsing.
			parseFunc(request, request.LoadedData);
		}

		public void PostParse()
		{
			// With no post-parse delegate this does nothing, and the request finishes straight
			// after parsing.
			if (postParseFunc != null)
			{
				postParseFunc(request.Result);
			}
		}
	}
	
	internal class ConfigParseJob<T> : IConfigParseJob
	{
		private string file;
		private ConfigRequest<T> request;
		private bool loadAsync;
		private LoadDelegate loadFunc;
		private ParseDelegate<T> parseFunc;
		private PostParseDelegate<T> postParseFunc;
		
		public string File => file;
		public ConfigRequestBase Request => request;
		public bool LoadAsync => loadAsync;

		/// <summary>
		/// Same wiring as the non-generic constructor, including setting request.Job.
		/// </summary>
		public ConfigParseJob(ConfigRequest<T> request, string file, bool loadAsync, LoadDelegate loadFunc, ParseDelegate<T> parseFunc, PostParseDelegate<T> postParseFunc = null)
		{
			this.request = request;
			this.file = file;
			this.loadAsync = loadAsync;
			this.loadFunc = loadFunc;
			this.parseFunc = parseFunc;
			this.postParseFunc = postParseFunc;
			
			// 添加引用
			this.request.Job = this;
		}

		public void Load()
		{
			loadFunc(request, this.file, loadAsync);
		}

		public void Parse()
		{
			parseFunc(request, request.LoadedData);
		}

		public void PostParse()
		{
			if (postParseFunc != null)
			{
				postParseFunc(request.Result);
			}
		}
	}
	
	public static class ConfigParseJobFactory
	{
		/// <summary>
		/// Creates an untyped job whose result reaches callbacks as an object.
		/// </summary>
		public static IConfigParseJob Create(ConfigRequest request, string file, bool loadAsync, LoadDelegate loadFunc, ParseDelegate parseFunc, PostParseDelegate postParseFunc = null)
		{
			return new ConfigParseJob(request, file, loadAsync, loadFunc, parseFunc, postParseFunc);
		}
		
		public static IConfigParseJob Create<T>(ConfigRequest<T> request, string file, bool loadAsync, LoadDelegate loadFunc, ParseDelegate<T> parseFunc, PostParseDelegate<T> postParseFunc = null)
		{
			return new ConfigParseJob<T>(request, file, loadAsync, loadFunc, parseFunc, postParseFunc);
		}
	}
}
