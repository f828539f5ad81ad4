/*
 * Message type ids as public int constants from 11100 up, with an id-to-name map built once by
 * reflection in the static constructor; ToString reads that map, and FormatReqId gives an id's
 * offset from 11000.
 */
using System.Collections.Generic;

namespace Common
{
    public class MsgType
    {
        private const int MSG_START = 11000;

        public const int PLAYER_LOGIN_REPLACE = 11100;
        public const int PLAYER_CONNECT = 11101;
        public const int PLAYER_AWARD = 11102;
        public const int PLAYER_KICK_OUT = 11103;
        public const int PLAYER_STAGE_COMPLETE = 11107;
        public const int PLAYER_WORLD_MAP_DATA_ADD = 11110;
        public const int PLAYER_TASK_UPDATE = 11112;
        public const int PLAYER_REMOVE_ITEM = 11113;
        public const int PLAYER_END_TRAVEL = 11114;
        public const int PLAYER_HOME_RANDOM_REWARD = 11115;
        public const int PLAYER_WORLD_MAP_DATA_UPDATE = 11116;
        public const int PLAYER_HANG_UP_DATA_UPDATE = 11117;

        public const int GAME_DESTROY = 11200;
        public const int GAME_START = 11201;
        public const int GAME_ROUND = 11202;
        public const int PLAYER_GAME_RESULT = 11203;
        public const int GAME_PACK = 11204;
        public const int GAME_ENTITY_ADD = 11205;
        public const int GAME_ENTITY_REMOVE = 11206;
        public const int GAME_MODIFACTION_RUN = 11207;

        public const int MAP_START = 11300;
        public const int MAP_DESTROY = 11301;
        public const int MAP_ENTITY_REMOVE = 11302;
        public const int MAP_ENTITY_ADD = 11303;
        public const int MAP_LEAVE = 11304;
        public const int MAP_PLAYER_UPDATE = 11305;
        public const int MAP_MODIFACTION_RUN = 11306;
        public const int MAP_EXPLORE_END = 11307;

        /// <summary>
        /// Its initializer runs before the static constructor body, so the map exists when the scan
        /// fills it; being private, the map itself is skipped by that scan.
        /// </summary>
        private static Dictionary<int, string> MsgType2StringDict = new Dictionary<int, string>();

        static MsgType()
        {
            // Reads every public static field, which here means every public const, and casts its
            // value to int; a public static field of another type would make the cast throw during
            // type initialization. A repeated value would keep only one name.
            foreach (var fieldInfo in typeof(MsgType).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy))
            {
                MsgType2StringDict[(int)fieldInfo.GetValue(null)] = fieldInfo.Name;
            }
        }

        /// <summary>
        /// An unknown id returns an empty string, never null.
        /// </summary>
        public static string ToString(int reqType)
        {
            string ret = null;
            MsgType2StringDict.TryGetValue(reqType, out ret);
            if (ret != null)
            {
                return ret;
            }
            return "";
        }

        /// <summary>
        /// Subtracts 11000 without a range check: 11300 (MAP_START) gives 300, and an id below
        /// 11000 gives a negative number.
        /// </summary>
        public static int FormatReqId(int id)
        {
            return id - MSG_START;
        }
    }
}
