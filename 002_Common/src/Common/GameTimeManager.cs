/*
 * Maps real clock time onto a 24-hour in-game day that lasts 60 real seconds, reading the current
 * time from TimeManager.
 */
namespace Common
{
    // 游戏时间
    public class GameTimeManager
    {
        public const long DAY_TIME = 60000;                // 60 秒D
        /// <summary>
        /// 60000 / 1000 is integer division of constants and gives exactly 60 before conversion to
        /// float.
        /// </summary>
        public const float DAY_TIME_SEC = DAY_TIME / 1000; // 60 秒D
        public const float DAY_TIME_MAX = 24;             // 游戏时间一天等于现实时间的 60 秒，游戏中的一天为 24 小时，即 24 小时对应现实中的 60 秒，

        public float GetDayTime()
        {
            // Example: a real time of 30000 ms into the cycle gives 30000 * 24 / 60000 = 12.0,
            // which is midday.
            var realTime = TimeManager.Instance.GetTime() % DAY_TIME;
            return TimeToGameTime(realTime);
        }

        // 游戏时间转换为游戏外的时间
        public float GameTimeToTime(float gameTimeDuration)
        {
            // Example: 6 game hours take 6 * 60 / 24 = 15 real seconds.
            return gameTimeDuration * DAY_TIME_SEC / DAY_TIME_MAX;
        }

        // 现实时间转换为游戏时间
        public float TimeToGameTime(long time)
        {
            return time % DAY_TIME * DAY_TIME_MAX / DAY_TIME;
        }

        public static GameTimeManager Instance = new GameTimeManager();
    }
}
