/*
 * Merges a task update into the main player's task list: listed ids are removed first, then each
 * sent task replaces the entry with the same TaskId or is appended, and a task-update event fires.
 */
using System;
using Common;
using GodNetClient;
using GodNetClient.NetCore;

public class MsgPlayerTaskUpdate
{
    static public void OnMessage(NetMessage data)
    {
        var player = MeManager.MainPlayer;

        if (player == null)
        {
            LogUtils.Error("MsgPlayerTaskUpdate while MainPlayer is null");
            return;
        }

        PlayerTaskUpdateMsg msg = (PlayerTaskUpdateMsg)data.data;

        // Removals run before the merge, so a task both removed and sent ends up present in its
        // new form.
        if (msg.RemoveTaskList.Count > 0)
        {
            player.Tasks.RemoveAll(delegate(TaskData _task)
            {
                return msg.RemoveTaskList.Contains(_task.TaskId);
            });
        }

        foreach (var task in msg.TaskList)
        {
            // Example: tasks [A, B] with sent [B', C] become [A, B', C]; a replaced task keeps its
            // position.
            int index = player.Tasks.FindIndex(delegate(TaskData _task) {
                return _task.TaskId == task.TaskId;
            });

            if (index < 0)
            {
                player.Tasks.Add(task);
            }
            else
            {
                player.Tasks[index] = task;
            }
        }

        MyEventManager.FireTaskUpdate();
    }

}
