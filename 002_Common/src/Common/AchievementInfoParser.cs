/*
 * Groups the parsed achievement rows by group id, so callers can fetch one group's achievements in
 * a fixed order. PostParse empties the map, refills it from the rows held by the registered parser
 * instance, and then sorts each group's list.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 0219

namespace Common
{
    public class AchievementInfoParser : global::Config.Parser.KeyCsvParser<AchievementInfo, int, AchievementInfoDeserializer>
    {
        //配置分组
        public Dictionary<int, List<AchievementInfo>> GroupInfoDict = new Dictionary<int, List<AchievementInfo>>();

        public override void PostParse()
        {
            base.PostParse();
            GroupInfoDict.Clear();
            foreach (var info in global::Config.ConfigManager.Instance.GetParser<AchievementInfoParser>().GetAll())
            {
                if (!GroupInfoDict.ContainsKey(info.GroupId))
                {
                    GroupInfoDict.Add(info.GroupId, new List<AchievementInfo>());
                }
                GroupInfoDict[info.GroupId].Add(info);
            }
            foreach (var kv in GroupInfoDict)
            {
                kv.Value.Sort(SortInGroup);
            }
        }

        private int SortInGroup(AchievementInfo info1, AchievementInfo info2)
        {
            // CompleteTimes is the main key and TaskClassId breaks ties. For example, (5 times,
            // task 12) against (3 times, task 40) gives 2*1000 - 28 = 1972, so the 3-times row
            // sorts first.
            return (info1.CompleteTimes - info2.CompleteTimes) * 1000 + (info1.TaskClassId - info2.TaskClassId);
        }

        public bool TryGetGroupInfos(int groupId, out List<AchievementInfo> infoList)
        {
            // Returns false with a null list when no row has that group id.
            return GroupInfoDict.TryGetValue(groupId, out infoList);
        }
    }
}
