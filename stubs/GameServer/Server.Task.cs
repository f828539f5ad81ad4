// Stand-in for the game server (not in this code): the players' tasks of task.csv and the
// achievements of achievement.csv that read them.
using Common;
using Config;
using GFrameCore;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// The hook for any handler: the player did times what a task's ContentType names
		/// (eventParam: what it was done to, where the task's EventParams names one). Each such
		/// task counts on (TaskData.CompletedTimes; with reached, times is a value reached, e.g. the
		/// level, and the count keeps its highest); a task that does not keep track stops at its
		/// CompleteTimes. The tasks that changed are pushed (PlayerTaskUpdateMsg).
		/// </summary>
		void TaskProgress(PlayerState state, string contentType, int times = 1, string eventParam = null, bool reached = false)
		{
			var msg = new PlayerTaskUpdateMsg();
			foreach (var info in ConfigManager.Instance.GetParser<TaskInfoParser>().GetAll())
			{
				if (info.ContentType != contentType || (!string.IsNullOrEmpty(info.EventParams) && info.EventParams != eventParam))
				{
					continue;
				}
				var task = state.Player.Tasks.Find(t => t.TaskClassId == info.Id);
				if (task == null)
				{
					task = new TaskData() { TaskClassId = info.Id };
					state.Player.AddTask(task);
				}
				int done = reached ? System.Math.Max(task.CompletedTimes, times) : task.CompletedTimes + times;
				if (!info.KeepTrack)
				{
					done = System.Math.Min(done, info.CompleteTimes);
				}
				if (done != task.CompletedTimes)
				{
					task.CompletedTimes = done;
					msg.TaskList.Add(task);
				}
			}
			if (msg.TaskList.Count > 0 && state.Connection != null)
			{
				state.Connection.Push(MsgType.PLAYER_TASK_UPDATE, msg);
			}
		}

		/// <summary>
		/// The reward of an achievement whose task is done (AchievementInfo.GetState: Completed),
		/// given once (Player.RecordAchievementReward) as an award (Achievement).
		/// </summary>
		int GetAchievementReward(PlayerState state, object request, out GSerializable reply)
		{
			reply = null;
			var info = ConfigManager.Instance.GetParser<AchievementInfoParser>().Get(((IntData)request).Val);
			if (info == null || info.GetState(state.Player) != AchievementState.Completed)
			{
				return ErrCode.REQUEST_ERROR;
			}
			state.Player.RecordAchievementReward(info.Id);
			GiveAward(state, info.Reward, SourceOperate.Achievement);
			return ErrCode.EC_Success;
		}
	}
}
