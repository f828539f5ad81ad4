/*
 * Request type ids as public int constants in blocks: logging at 1100, AAA at 1200, SQL at 1900,
 * player requests from 2000, debug player requests at 2900, and manager and GM requests from 3000.
 * The static constructor reflects over the public fields once to build an id-to-name map that
 * ToString reads, and FormatReqId gives an id's offset from 1000. The pattern matches MsgType but
 * uses its own map, so 2002 resolves only to ReqType's PLAYER_CONNECT.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Common
{
    public class ReqType
    {
        /// <summary>
        /// Private, so neither the name lookup nor callers outside the class see it; within the
        /// class only FormatReqId uses it.
        /// </summary>
        private const int RPC_START = 1000;

        public const int CLIENT_LOG = 1100;
        public const int LOG_DEBUG = 1101;
        public const int LOG_INFO = 1102;
        public const int LOG_WARN = 1103;
        public const int LOG_ERROR = 1104;

        //Aaa
        public const int AAA_LOGIN = 1200;

        //Sql
        public const int SQL_QUERY = 1900;
        public const int SQL_INSERT = 1901;
        public const int SQL_UPDATE = 1902;
        public const int SQL_DELETE = 1903;
        public const int SQL_STATE_CHANGE = 1904;
        public const int SQL_UPDATE_SELF = 1905;
        public const int SQL_STATEMENT_QUERY = 1906;
        public const int SQL_COMPLEX_SQL = 1907;

        //Player
        public const int PLAYER_TRANSFER = 2000;
        public const int PLAYER_START_STAGE = 2001;
        public const int PLAYER_CONNECT = 2002;
        public const int PLAYER_LEVEL_UP = 2003;
        public const int PLAYER_UPGRADE = 2004;
        public const int PLAYER_OPEN_CHEST = 2005;

        public const int PLAYER_STAGE_BATTLE = 2009;
        public const int PLAYER_STAGE_TOUCH = 2010;

        public const int PLAYER_GAME_NEXT_ROUND = 2014;
        public const int PLAYER_GAME_FAST_FORWARD = 2015;
        public const int PLAYER_LEAVE_GAME = 2016;
        public const int PLAYER_STAGE_SUBMIT = 2017;
        public const int PLAYER_GET_FIXED_REWARD = 2018;
        public const int PLAYER_ITEM_MERGE = 2019;
        public const int PLAYER_ITEM_SPLIT = 2020;
        public const int PLAYER_EXPLORE_MOVE = 2021;
        public const int PLAYER_EXPLORE_STOP = 2022;
        public const int PLAYER_SKILL_RANK_UP = 2023;
        public const int PLAYER_SKILL_LEVEL_UP = 2024;
        public const int PLAYER_SKILL_MERGE = 2025;
        public const int PLAYER_STAGE_STAGE = 2026;
        public const int PLAYER_EQUIP_SKILL = 2027;
        public const int PLAYER_TAKE_OFF_SKILL = 2028;
        public const int PLAYER_WEAR_EQUIP = 2029;
        public const int PLAYER_TAKE_OFF_EQUIP = 2030;
        public const int PLAYER_MOP_UP_STAGE = 2031;
        public const int PLAYER_EQUIP_LEVEL_UP = 2032;
        public const int PLAYER_EQUIP_UPGRADE = 2033;
        public const int PLAYER_EQUIP_REFINE = 2034;
        public const int PLAYER_GAME_START = 2035;
        public const int PLAYER_GET_ACHIEVEMENT_REWARD = 2036;
        public const int PLAYER_GET_HANG_UP_REWARD = 2037;
        public const int PLAYER_CHANGE_ICON = 2038;
        public const int PLAYER_CHANGE_NAME = 2039;
        public const int PLAYER_START_TRAVEL = 2040;
        public const int PLAYER_EXPLORE = 2041;
        public const int PLAYER_TRAVEL = 2042;
        public const int PLAYER_FAST_HANG_UP = 2043;
        public const int PLAYER_END_TRAVEL = 2044;
        public const int PLAYER_REPAIR_FURNITURE = 2045;
        public const int PLAYER_GET_FRUIT_TREE_REWARD = 2046;
        public const int PLAYER_GET_WORLD_MAP_PROGRESS_REWARD = 2047;
        public const int PLAYER_EXPLORE_CREATE_CHARACTER = 2048;
        public const int PLAYER_WORLD_TRANSFER = 2049;
        public const int PLAYER_GET_HOME_RANDOM_REWARD = 2050;
        public const int PLAYER_FURNITURE_LEVEL_UP = 2051;
        public const int PLAYER_EXPLORE_END = 2052;
        public const int PLAYER_LEAVE_MAP = 2053;
        public const int PLAYER_WORLD_CURE = 2054;


        public const int PLAYER_START_DEBUG_GAME = 2900;
        public const int PLAYER_DEBUG_CHANGE_EQUIP = 2901;
        public const int PLAYER_DEBUG_CHANGE_SKILL = 2902;
        public const int PLAYER_DEBUG_MOVE = 2903;
        public const int PLAYER_DEBUG_APPLY_SKILL = 2904;
        public const int PLAYER_DEBUG_SPAWN_MONSTER = 2905;
        public const int PLAYER_DEBUG_START_STAGE = 2906;
        public const int PLAYER_DEBUG_STAGE_MOPUP = 2907;
        public const int PLAYER_DEBUG_GIVE_ITEM = 2908;
        public const int PLAYER_DEBUG_SET_LEVEL = 2909;
        public const int PLAYER_DEBUG_SET_SKILL_LEVEL = 2910;
        public const int PLAYER_DEBUG_SET_EQUIP_LEVEL = 2911;
        public const int PLAYER_DEBUG_SET_SKILL_RANK = 2912;

        //Player Manager
        public const int PM_CONNECT = 3000;
        public const int MANAGER_ALIVE = 3100;
        public const int MANAGER_BROADCAST = 3101;

        public const int GM_AAA_CLOSE_NODE = 3200;

        

        /// <summary>
        /// Created by its field initializer before the static constructor body runs, and skipped by
        /// the scan because it is private.
        /// </summary>
        private static Dictionary<int, string> ReqType2StringDict = new Dictionary<int, string>();

        static ReqType()
        {
            // Every public static field must hold an int: each value is unboxed with a cast, so a
            // public static field of another type would throw during type initialization and make
            // later uses of ReqType fail with TypeInitializationException. All current values are
            // distinct; if two names shared a value, the map would keep only one.
            foreach (var fieldInfo in typeof(ReqType).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy))
            {
                ReqType2StringDict[(int)fieldInfo.GetValue(null)] = fieldInfo.Name;
            }
        }

        /// <summary>
        /// Looks the id up in the map filled at type initialization: 1200 gives "AAA_LOGIN", while
        /// an id with no constant, such as 1999, gives an empty string rather than null.
        /// </summary>
        public static string ToString(int reqType)
        {
            string ret = null;
            ReqType2StringDict.TryGetValue(reqType, out ret);
            if (ret != null)
            {
                return ret;
            }
            return "";
        }

        /// <summary>
        /// Subtracts 1000 without checks: AAA_LOGIN 1200 gives 200, PLAYER_TRANSFER 2000 gives
        /// 1000, and ids below 1000 give negative results.
        /// </summary>
        public static int FormatReqId(int id)
        {
            return id - RPC_START;
        }
    }
}
