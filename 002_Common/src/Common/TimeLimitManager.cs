/*
 * Reads time windows for collection items from a CSV table and answers whether an item is
 * unavailable at a given moment. Each row's type column is parsed as a TimeLimitType, and only
 * CollectionItem rows are kept, keyed by id. ItemManager reads the loaded windows to split time
 * into intervals.
 */
using System;
using System.Collections.Generic;
using Common;
using Config;

namespace Common {
    public class TimeLimitInfo
    {
        public TimeLimitType LimitType;
        public int Id;
        /// <summary>
        /// DateTime cannot be null, so these flags record whether each time column was present.
        /// </summary>
        public bool HasEnableTime = false;
        public DateTime EnableTime;
        public bool HasDisableTime = false;
        public DateTime DisableTime;
    }

    public class TimeLimitManager
    {
        public Dictionary<int, TimeLimitInfo> myCollectionLimitConfig = new Dictionary<int, TimeLimitInfo>();

        public static TimeLimitManager Instance = new TimeLimitManager();

        private const string myConfigCsvFile = "Config/time_limit_config.csv";

        public void Init() {
            var config = CsvUtils.OpenCSVList(myConfigCsvFile);
            foreach (var itemInfo in config) {
                // Enum.Parse throws on a type name the enum does not define.
                var type = (TimeLimitType)Enum.Parse(typeof(TimeLimitType), (string)itemInfo["type"]);
                if (type == TimeLimitType.CollectionItem) {
                    TimeLimitInfo info = new TimeLimitInfo();
                    info.Id = (int)itemInfo["id"];
                    object str;
                    if (itemInfo.TryGetValue("enable_time", out str))
                    {
                        info.HasEnableTime = true;
                        info.EnableTime = DateTime.Parse((string)str);
                        // SpecifyKind marks the parsed value as UTC without shifting its clock
                        // value, so it compares directly with UTC times.
                        info.EnableTime = DateTime.SpecifyKind(info.EnableTime, DateTimeKind.Utc);
                    }
                    if (itemInfo.TryGetValue("disable_time", out str))
                    {
                        info.HasDisableTime = true;
                        info.DisableTime = DateTime.Parse((string)str);
                        info.DisableTime = DateTime.SpecifyKind(info.DisableTime, DateTimeKind.Utc);
                    }
                    // A repeated id makes Add throw.
                    myCollectionLimitConfig.Add(info.Id, info);
                }
            }
        }
        /// <summary>
        /// An item is limited before its enable time or after its disable time, and ids without a
        /// row are never limited. The boundary moment itself counts as available: with enable at
        /// 10:00, a query at 09:59 gives true and one at 10:00 gives false.
        /// </summary>
        public bool IsItemLimit(int id, DateTime time) {
            TimeLimitInfo info;
            if (myCollectionLimitConfig.TryGetValue(id, out info))
            {
                if (info.HasEnableTime && info.EnableTime > time)
                {
                    return true;
                }
                if (info.HasDisableTime && info.DisableTime < time)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
