/*
 * A small fixed pool with one thread fewer than the processor count, but at least one, so 8 cores
 * give 7 threads. Items go into a concurrent queue, and a semaphore wakes idle threads.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Config
{
	internal static class ThreadPool
	{
		private static volatile bool exit;
		private static readonly ConcurrentQueue<WorkItem> queue = new ConcurrentQueue<WorkItem>();
		/// <summary>
		/// Counts queued items for the threads, with a maximum count of 10000.
		/// </summary>
		private static readonly Semaphore semaphore = new Semaphore(0, 10000);
		private static Thread[] threads;
        
		public static void Initialize()
		{
			exit = false;
			
			var totalCount = Math.Max(1, Environment.ProcessorCount - 1);
			threads = new Thread[totalCount];
			for (var i = 0; i < totalCount; i++)
			{
				var thread = new Thread(ProcessInThread);
				thread.Start();
				threads[i] = thread;
			}
			
			Log.Info("创建了{0}个工作线程", totalCount);
		}

		public static void Shutdown()
		{
			if (threads == null)
			{
				return;
			}
			
			exit = true;
			// Releases one slot per thread so each blocked thread wakes, sees exit and returns.
			// Items still queued may be left unrun.
			semaphore.Release(threads.Length);
			Log.Info("销毁了{0}个工作线程", threads.Length);
			
			threads = null;
		}

		public static void QueueUserWorkItem(Action<object> callback, object state)
		{
			queue.Enqueue(new WorkItem
			{
				Callback = callback,
				State = state
			});
			semaphore.Release();
		}

		private static void ProcessInThread()
		{
			while (!exit)
			{
				// A thread blocks only when the queue is empty, and each enqueue releases the
				// semaphore once, so one thread wakes per item.
				if (!queue.TryDequeue(out var item))
				{
					semaphore.WaitOne();
					continue;
				}
				
				Process(item);
			}
		}

		private static void Process(WorkItem item)
		{
			try
			{
				// Exceptions are logged so a failing item does not end the thread's loop.
				item.Callback(item.State);
			}
			catch (Exception e)
			{
				Log.Error(e, "解析配置表的工作线程异常");
			}
		}
		
		private struct WorkItem
		{
			public Action<object> Callback;
			public object State;
		}
	}
}
