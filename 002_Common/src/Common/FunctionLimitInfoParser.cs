/*
 * Decides whether a player is locked out of a function by a configured condition. PostParse nests
 * the rows into InfoDict by Type, then Key0, then Key1, so Get returns null when any of the three
 * lookups misses. IsLimit compares the found row's Val against the player according to its
 * Condition. GetLimitText formats a localized message for two of the conditions.
 */
using System.Collections.Generic;
using MessagePack;
using System;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    public class FunctionLimitInfoParser : CsvParser<FunctionLimitInfo, FunctionLimitInfoDeserializer>
    {
        // FunctionType --> <Key0, <Key1, FunctionLimitInfo>>
        private Dictionary<FunctionType, Dictionary<int, Dictionary<int, FunctionLimitInfo>>> InfoDict = new();
        protected override void PostParse(FunctionLimitInfo[] configs)
        {
            base.PostParse(configs);
            foreach (FunctionLimitInfo info in configs)
            {
                if (!InfoDict.TryGetValue(info.Type, out Dictionary<int, Dictionary<int, FunctionLimitInfo>> dict0)) 
                {
                    dict0 = new();
                    InfoDict.Add(info.Type, dict0);
                }

                if (!dict0.TryGetValue(info.Key0, out Dictionary<int, FunctionLimitInfo> dict1))
                {
                    dict1 = new();
                    dict0.Add(info.Key0, dict1);
                }
                // Indexer assignment, so a later row with the same Type, Key0 and Key1 replaces
                // the earlier one instead of throwing.
                dict1[info.Key1] = info;
            }
        }

        /// <summary>
        /// Key0 and Key1 default to 0, so rows configured with both keys 0 are found by function
        /// type alone.
        /// </summary>
        public FunctionLimitInfo Get(FunctionType functionType, int key0 = 0, int key1 = 0)
        {
            if (!InfoDict.TryGetValue(functionType, out Dictionary<int, Dictionary<int, FunctionLimitInfo>> dict0)) 
            {
                return null;
            }
            if (!dict0.TryGetValue(key0, out Dictionary<int, FunctionLimitInfo> dict1)) 
            {
                return null;
            }
            dict1.TryGetValue(key1, out FunctionLimitInfo info);
            return info;
        }

        /// <summary>
        /// 检查功能是否被限制使用
        /// </summary>
        public bool IsLimit(Player player, FunctionType functionType, int key0 = 0, int key1 = 0)
        {
            // A missing player counts as limited, while a missing row counts as not limited in the
            // overload below.
            if (player == null)
            {
                return true;
            }
            FunctionLimitInfo info = Get(functionType, key0, key1);
            return IsLimit(player, info);
        }
        public bool IsLimit(Player player, FunctionLimitInfo limit)
        {
            if (limit == null)
            {
                return false;
            }
            // A condition limits while the player falls short of Val: Level with Val 10 blocks a
            // level 9 player and frees a level 10 one. Stage needs a count of at least 1 for stage
            // Val. HomeFurnitureRepaired needs at least one of item Val.
            switch (limit.Condition)
            {
                case LimitCondition.Jingjie:
                    // Val is cast to Jingjie, so the comparison follows the enum's numeric order.
                    return player.Jingjie < (Jingjie)limit.Val;
                case LimitCondition.Level:
                    return player.Level < limit.Val;
                case LimitCondition.Stage:
                    return player.GetStageCount(limit.Val) < 1;
                case LimitCondition.HomeFurnitureRepaired:
                    return !player.HasItem(limit.Val, 1);
                default:
                    // Unknown conditions are logged and treated as not limited.
                    LogUtils.Error($"Unsupported LimitCondition: {limit.Condition}");
                    return false;
            }
        }

        /// <summary>
        /// Only Jingjie and Level produce text, e.g. Level with Val 10 fills the
        /// function_limit_level template with "10"; other conditions log and return null.
        /// </summary>
        public static string GetLimitText(FunctionLimitInfo info)
        {
            switch (info.Condition)
            {
                case LimitCondition.Jingjie:
                    return string.Format(LanguageManager.Instance.GetText("function_limit_jingjie"), LanguageManager.Instance.GetEnumName((Jingjie)info.Val));
                case LimitCondition.Level:
                    return string.Format(LanguageManager.Instance.GetText("function_limit_level"), info.Val.ToString());
                default:
                    LogUtils.Error(string.Format("unsupport type : {0}", info.Condition));
                    return null;
            }
        }
    }
}
