/*
 * A request that can be yielded in coroutines. Its status moves NotStarted, Loading, Loaded,
 * Parsing, Parsed, Finish, with each step checked and announced through StatusChanged, which
 * ConfigManager uses to advance the job. Finish may be called from any earlier status, for example
 * to mark a failure. It then invokes the subclass's Finished event with the result, typed in the
 * generic version.
 */
using System;
using System.Threading;
using UnityEngine;

namespace Config
{
	/// <summary>
	/// 配置文件解析请求
	/// </summary>
	public abstract class ConfigRequestBase : CustomYieldInstruction
	{
		/// <summary>
		/// Stored as an int so Finish can swap it atomically with Interlocked.Exchange.
		/// </summary>
		private int status;
		public ParseStatus Status 
		{
			get => (ParseStatus)status;
			private set => status = (int)value;
		}
		
		public object LoadedData { get; private set; }
		public object Result { get; private set; }
		public bool Success { get; private set; }
		public IConfigParseJob Job { get; internal set; }
		
		/// <summary>
		/// Waits for Finish regardless of whether the request succeeded.
		/// </summary>
		public override bool keepWaiting => Status != ParseStatus.Finish;
		internal event StatusChanged StatusChanged;
		
		/// <summary>
		/// Each step throws if called out of order, for example EndLoading before StartLoading.
		/// </summary>
		public void StartLoading()
		{
			if (Status != ParseStatus.NotStarted)
			{
				throw new Exception($"ConfigRequest状态错误: {Status}，应该是 {ParseStatus.NotStarted}");
			}
			Status = ParseStatus.Loading;
			StatusChanged?.Invoke(this);
		}
		
		public void EndLoading(object data)
		{
			if (Status != ParseStatus.Loading)
			{
				throw new Exception($"ConfigRequest状态错误: {Status}，应该是 {ParseStatus.Loading}");
			}
			LoadedData = data;
			Status = ParseStatus.Loaded;
			StatusChanged?.Invoke(this);
		}
		
		public void StartParsing()
		{
			if (Status != ParseStatus.Loaded)
			{
				throw new Exception($"ConfigRequest状态错误: {Status}，应该是 {ParseStatus.Loaded}");
			}
			Status = ParseStatus.Parsing;
			StatusChanged?.Invoke(this);
		}
		
		public void EndParsing(object result)
		{
			if (Status != ParseStatus.Parsing)
			{
				throw new Exception($"ConfigRequest状态错误: {Status}，应该是 {ParseStatus.Parsing}");
			}
			Result = result;
			Status = ParseStatus.Parsed;
			StatusChanged?.Invoke(this);
		}
		
		public void Finish(bool success = true)
		{
			// When two threads call Finish, exactly one sees a non-Finish old status and
			// continues; the other throws.
			var lastStatus = (ParseStatus)Interlocked.Exchange(ref this.status, (int)ParseStatus.Finish);
			if (lastStatus == ParseStatus.Finish)
			{
				throw new Exception($"ConfigRequest状态错误: {lastStatus}，应该是 {ParseStatus.Parsed}");
			}
			
			Success = success;
			// StatusChanged fires before the Finished callback, and ConfigManager ignores the
			// Finish status.
			StatusChanged?.Invoke(this);
			OnFinish();
		}
		
		protected abstract void OnFinish();
	}

	public sealed class ConfigRequest : ConfigRequestBase
	{
		public event Action<object> Finished;

		protected override void OnFinish()
		{
			if (Finished != null)
			{
				try
				{
					// Callback exceptions are logged so they do not escape Finish.
					Finished(Result);
				}
				catch (Exception e)
				{
					Log.Error(e, "Failed to call callback");
				}
			}
		}
	}
	
	public sealed class ConfigRequest<T> : ConfigRequestBase
	{
		/// <summary>
		/// Casts the stored result; for a reference-type T, a request that failed before parsing
		/// gives null.
		/// </summary>
		public new T Result => (T)base.Result;
		
		public event Action<T> Finished;

		protected override void OnFinish()
		{
			if (Finished != null)
			{
				try
				{
					Finished(Result);
				}
				catch (Exception e)
				{
					Log.Error(e, "Failed to call callback");
				}
			}
		}
	}
}
