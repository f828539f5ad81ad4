/*
 * A yield instruction that keeps a coroutine waiting until every wrapped ConfigRequest reaches
 * Finish, whether it succeeded or failed. It also reports the fraction of finished requests as
 * progress.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Config
{
	/// <summary>
	/// 批量配置文件解析请求
	/// </summary>
	public class ConfigBatchRequest : CustomYieldInstruction
	{
		public bool Completed
		{
			get
			{
				foreach (var request in requests)
				{
					if (request.Status != ParseStatus.Finish)
					{
						return false;
					}
				}
				return true;
			}
		}

		public override bool keepWaiting => !Completed;
		
		public float Progress
		{
			get
			{
				var requestCount = requests.Length;
				// An empty batch counts as complete, which also avoids dividing by zero.
				if (requestCount == 0)
				{
					return 1;
				}
				
				var finishedCount = requests.Where(x => x.Status == ParseStatus.Finish).Count();
				if (finishedCount == requestCount)
				{
					return 1;
				}
				
				// For example, 3 of 4 requests finished gives 0.75.
				return Math.Min(1f, (float)finishedCount / requestCount);
			}
		}

		private ConfigRequest[] requests;
		
		public ConfigBatchRequest(ConfigRequest[] requests)
		{
			this.requests = requests;
		}
	}
}
