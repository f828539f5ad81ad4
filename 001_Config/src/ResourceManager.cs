/*
 * Loads assets from Unity Resources. Load strips the extension and loads at once. LoadAsync only
 * queues a request; each frame, Update hands queued items to up to eight workers, each running one
 * Resources.LoadAsync, and invokes the callback when a worker's request is done. Exists always
 * returns true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	/// <summary>
	/// 资源管理
	/// </summary>
	public class ResourceManager : MonoBehaviour
	{
		private class LoadItem
		{
			public string Asset;
			public Type Type;
			public Action<object> Callback;
		}

		private class LoadWorker
		{
			/// <summary>
			/// A worker is idle whenever it holds no item.
			/// </summary>
			public bool IsIdle => Item == null;

			public LoadItem Item = null;
			public ResourceRequest Request = null;
			
			public void Clear()
			{
				Item = null;
				Request = null;
			}
		}

		private const int WorkerCount = 8;
		private readonly Queue<LoadItem> queue = new Queue<LoadItem>();
		private LoadWorker[] workers = new LoadWorker[WorkerCount];
		private bool isLoading;

		private void Awake()
		{
			for (int i = 0; i < workers.Length; i++)
			{
				workers[i] = new LoadWorker();
			}
		}
		
		/// <summary>
		/// 加载资源，不带扩展名
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="asset"></param>
		/// <returns></returns>
		public T Load<T>(string asset)
			where T : UnityEngine.Object
		{
			// Resources paths have no extension, so "tables/item.json" becomes "tables/item".
			var i = asset.LastIndexOf('.');
			if (i >= 0)
			{
				asset = asset.Substring(0, i);
			}
			return Resources.Load<T>(asset);
		}

		/// <summary>
		/// 异步加载资源，不带扩展名
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="asset"></param>
		/// <param name="callback"></param>
		public void LoadAsync<T>(string asset, Action<object> callback)
			where T : UnityEngine.Object
		{
			queue.Enqueue(new LoadItem()
			{
				Asset = asset,
				Type = typeof(T),
				Callback = callback,
			});
		}

		public bool Exists(string file)
		{
			return true;
		}

		private void Update()
		{
			// Skips the frame when no worker is busy and nothing is queued.
			if (!isLoading && queue.Count == 0)
			{
				return;
			}
			
			var idleCount = 0;
			foreach (var worker in workers)
			{
				if (worker.IsIdle)
				{
					idleCount++;
					continue;
				}
				
				var request = worker.Request;
				if (request.isDone)
				{
					var item = worker.Item;
					// The worker is freed before the callback runs, so a throwing callback cannot
					// keep it busy.
					worker.Clear();
					idleCount++;
					try
					{
						if (item.Callback != null)
						{
							item.Callback(request.asset);
						}
					}
					catch (Exception e)
					{
						Log.Error(e, "Failed to call callback");
					}
				}
			}
			
			// Fills idle workers in order, one item each, and stops once the queue is empty.
			if (queue.Count > 0 && idleCount > 0)
			{
				foreach (var worker in workers)
				{
					if (worker.IsIdle)
					{
						var item = queue.Dequeue();
						worker.Item = item;
						var path = item.Asset;
						int i = path.LastIndexOf('.');
						if (i >= 0)
						{
							path = path.Substring(0, i);
						}
						if (item.Type != null)
						{
							worker.Request = Resources.LoadAsync(path, item.Type);
						}
						else
						{
							worker.Request = Resources.LoadAsync(path);
						}
						idleCount--;
						if (queue.Count == 0)
						{
							break;
						}
					}
				}
			}
			
			// Stays true while any worker is busy, so finished requests are collected on later
			// frames even when the queue is empty.
			isLoading = idleCount < workers.Length;
		}
	}
}
