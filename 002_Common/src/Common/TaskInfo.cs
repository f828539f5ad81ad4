/*
 * Task rows keyed by Id. PostParse groups them by TaskType into inner dictionaries keyed by Id,
 * and GetTaskDictByType returns a type's dictionary.
 */
using Config;
using Config.Parser;
using System.Collections.Generic;

namespace Common
{
    [Config(@"Config/task.csv", typeof(KeyCsvParser<,>), ParsePhase.PostParse)]
    public class TaskInfo : IConfig
    {
        [CsvKey]
        public int Id;
        [CsvColumn]
        public string Name;
        [CsvColumn]
        public string Desc;
        [CsvColumn]
        public int CompleteTimes;
        [CsvColumn]
        public TaskType TaskType;
        [CsvColumn]
        public Dictionary<int, int> Reward;
        [CsvColumn]
        public string ContentType;
        [CsvColumn]
        public bool KeepTrack;
        [CsvColumn]
        public string EventParams;
    }

    public class TaskInfoParser : KeyCsvParser<TaskInfo, int, TaskInfoDeserializer>
    {
        /// <summary>
        /// This override does not call base.PostParse, unlike the other parsers here.
        /// </summary>
        public override void PostParse()
        {
            foreach (KeyValuePair<int, TaskInfo> keyValuePair in this.configs)
            {
                TaskInfo taskInfo = keyValuePair.Value;
                Dictionary<int, TaskInfo> value;
                if (!this.myTaskInfoInTypeDict.TryGetValue(taskInfo.TaskType, out value))
                {
                    value = new Dictionary<int, TaskInfo>();
                    this.myTaskInfoInTypeDict.Add(taskInfo.TaskType, value);
                }
                // Ids come from the outer key, so within one pass each Id is added once.
                value.Add(taskInfo.Id, taskInfo);
            }
        }

        /// <summary>
        /// Returns null for a type with no tasks; otherwise it returns the stored inner dictionary,
        /// not a copy.
        /// </summary>
        public Dictionary<int, TaskInfo> GetTaskDictByType(TaskType type)
        {
            Dictionary<int, TaskInfo> result;
            this.myTaskInfoInTypeDict.TryGetValue(type, out result);
            return result;
        }


        /// <summary>
        /// Public and mutable, so anything holding it or a returned inner dictionary sees the same
        /// instances.
        /// </summary>
        public Dictionary<TaskType, Dictionary<int, TaskInfo>> myTaskInfoInTypeDict = new Dictionary<TaskType, Dictionary<int, TaskInfo>>();
    }
}
