/*
 * Keeps a server-synced clock in milliseconds on the DateTime tick scale (ticks divided by 10000,
 * counted from year 1) and converts it to UTC, server-local and client-local dates.
 * HandleServerTime sets the offset from the first server time and later nudges it by at most 50 ms
 * per call. GetTime adds that offset to the machine's UTC clock and does not go backwards until a
 * reset. The server's local offset is read from config in Init, while the client's comes from the
 * machine's time zone.
 */
using System;
using Config;
using Config.Parser;

namespace Common
{
    [RawCsvConfig("Config/local_time_offset.csv", ParsePhase.PlayerInitialize)]
    public class LocalTimeOffsetParser : RawCsvParser
    {
        public long TimeOffset;
        /// <summary>
        /// Takes local_time_offset from the first data row, in milliseconds. If the column is
        /// missing, TimeOffset stays 0.
        /// </summary>
        protected override object ProcessCsv(string[] columnNames, string[][] config)
        {
            for (var i = 0; i < columnNames.Length; i++)
            {
                if (columnNames[i].Equals("local_time_offset"))
                {
                    TimeOffset = int.Parse(config[0][i]);
                    break;
                }
            }
            return null;
        }
    }
    
    public class TimeManager
    {
        public static TimeManager Instance = new TimeManager();

        /// <summary>
        /// Starts from the machine's zone until Init overwrites it from config. For example, UTC+8
        /// gives 28,800,000 ms.
        /// </summary>
        public static long ServerLocalTimeOffset = TickToTime(DateTime.Now.Ticks - DateTime.UtcNow.Ticks);
        private static long ClientLocalTimeOffset = TickToTime(DateTime.Now.Ticks - DateTime.UtcNow.Ticks);

        public bool TimeSynced = false;
        private long TimeOffset = 0;
        private long PreTime = 0;

        public void Init()
        {
            ServerLocalTimeOffset = ConfigManager.Instance.GetParser<LocalTimeOffsetParser>().TimeOffset;
            InitImpl();
        }

        public long GetTime()
        {
            return GetTimeImpl();
        }

        public long GetTimeLater(float seconds)
        {
            // For example, a time of 1,000 ms plus 1.5 s gives 2,500 ms.
            return (long)((GetTime() / 1000.0 + seconds) * 1000.0);
        }
        
        public long GetServerLocalTime()
        {
            return GetTime() + ServerLocalTimeOffset;
        }

        
        public DateTime GetDateTime()
        {
            return ToDateTime(GetTime());
        }
        public DateTime GetServerLocalDateTime()
        {
            return new DateTime(TimeToTick(GetServerLocalTime()), DateTimeKind.Local);
        }

        public long ToServerLocalTime(long time)
        {
            return time + ServerLocalTimeOffset;
        }
        
        public static DateTime ToServerLocalDateTime(long time)
        {
            return new DateTime(TimeToTick(time + ServerLocalTimeOffset), DateTimeKind.Local);
        }

        public static DateTime ToServerLocalDateTime(DateTime utcTime)
        {
            // The DateTime overloads shift by the offset but keep the input's Kind.
            return utcTime.AddMilliseconds(ServerLocalTimeOffset);
        }

        public static DateTime ToDateTime(long time)
        {
            return new DateTime(TimeToTick(time), DateTimeKind.Utc);
        }

        public float CalcTimeElapsed(long startTime)
        {
            // Clamped at 0 when the start time is still ahead.
            return Math.Max(0, (GetTime() - startTime) / 1000f);
        }

        public float CalcTimeRemain(long startTime)
        {
            return Math.Max(0, (startTime - GetTime()) / 1000f);
        }

        public static float CalcTimeElapsed(long startTime, long endTime)
        {
            return (endTime - startTime) / 1000f;
        }

        public static long TimeToTick(long time)
        {
            return time * 10000;
        }

        public static long TickToTime(long time)
        {
            return time / 10000;
        }

        /// <summary>
        /// Compares calendar dates only, ignoring time of day, so 23:59 on one day to 00:01 on the
        /// next counts as 1.
        /// </summary>
        public static int CalcDays(DateTime t1, DateTime t2)
        {
            DateTime d1 = new DateTime(t1.Year, t1.Month, t1.Day);
            DateTime d2 = new DateTime(t2.Year, t2.Month, t2.Day);
            return (int)d2.Subtract(d1).TotalDays;
        }

        /// <summary>
        /// Days are counted on the server-local calendar.
        /// </summary>
        public static int CalcDaysUtc(DateTime t1, DateTime t2)
        {
            return CalcDays(ToServerLocalDateTime(t1), ToServerLocalDateTime(t2));
        }
        
        public static int CalcDaysUtc(long time1, long time2)
        {
            return CalcDaysUtc(ToDateTime(time1), ToDateTime(time2));
        }

        public static long AddSeconds(long time, float seconds)
        {
            return (long)((time / 1000.0 + seconds) * 1000.0);
        }

        public static long AddHours(long time, float hours)
        {
            return AddSeconds(time, Formula.HourToSecond(hours));
        }

        private void InitImpl()
        {
        }

        public long GetClientRealtime()
        {
            return TickToTime(DateTime.UtcNow.Ticks);
        }
        
        public DateTime GetClientLocalDateTime()
        {
            return new DateTime(TimeToTick(GetClientLocalTime()), DateTimeKind.Local);
        }
        
        public long GetClientLocalTime() {
            return GetTime() + ClientLocalTimeOffset;
        }
        
        public long ToClientLocalTime(long time)
        {
            return time + ClientLocalTimeOffset;
        }
        
        public static DateTime ToClientLocalDateTime(long time)
        {
            return new DateTime(TimeToTick(time + ClientLocalTimeOffset), DateTimeKind.Local);
        }

        public static DateTime ToClientLocalDateTime(DateTime utcTime)
        {
            return utcTime.AddMilliseconds(ClientLocalTimeOffset);
        }

        private long GetTimeImpl()
        {
            if (!TimeSynced) {
                // Only logs here; the result still uses the current offset, which is 0 before any
                // sync.
                LogUtils.Error("Time not synced while GetTimeImpl");
            }
            var time = TickToTime(DateTime.UtcNow.Ticks) + TimeOffset;
            // Clamping to the last result keeps the clock from stepping back when a negative nudge
            // is applied.
            if (time < PreTime)
            {
                time = PreTime;
            }
            PreTime = time;

            return time;
        }

        public void HandleServerTime(long time, bool forceReset = false)
        {
            var init = TimeSynced;
            TimeSynced = true;
            var tempOffset = time - TickToTime(DateTime.UtcNow.Ticks);
            // On the first sync, or when forced, the offset jumps straight to the server's value.
            // PreTime is reset so the clock may move backwards once.
            if (!init | forceReset)
            {
                TimeOffset = tempOffset;
                PreTime = 0;
                return;
            }

            // Later syncs correct 10% of the drift, capped at 50 ms. For example, 300 ms gives 30,
            // 2000 gives 50, -800 gives -50, and drifts from -9 to 9 truncate to 0.
            var diff = tempOffset - TimeOffset;
            var fix = Math.Max(-50L,
                Math.Min((long) (diff * 0.1), 50L));
            TimeOffset += fix;
        }
    }
}
