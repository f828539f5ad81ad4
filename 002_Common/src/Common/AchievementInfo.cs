/*
 * Describes one achievement row from a CSV table and works out a player's progress on it. GetState
 * looks up the player's first task record with the same task class and decides between three
 * states.
 */
using System.Collections.Generic;
using Config;
using Config.Parser;
using Common;

namespace Common
{
    [ConfigAttribute("Config/achievement.csv", typeof(KeyCsvParser<,>), ParsePhase.PlayerInitialize)]
    public class AchievementInfo : IConfig
    {
        [CsvKey]
        public int Id;//唯一ID
        [CsvColumn]
        public int GroupId;//组id
        [CsvColumn]
        public string Desc;
        [CsvColumn]
        public AchievementType AchievementType;//成就类型
        [CsvColumn]
        public int TaskClassId;//关联任务历史记录

        [CsvColumn]
        public int CompleteTimes;//完成次数
        [CsvColumn]
        public Dictionary<int, int> Reward;//奖励
        

        public AchievementState GetState(Player player) {
            var historyTask = player.Tasks.Find(task => task.TaskClassId == TaskClassId);
            // A missing record counts the same as too few completions. Both give Processing before
            // any claim is checked.
            if (historyTask == null || historyTask.CompletedTimes < CompleteTimes)
            {
                return AchievementState.Processing;
            }
            
            // This is reached only once the completion count is met, so a claimed id shows as
            // Received only after progress is complete.
            if (player.AchievementRewards.Contains(Id))
            {
                return AchievementState.Received;
            }

            return AchievementState.Completed;
        }
    }
}
