/*
 * Numeric error codes as int constants, grouped by hundreds: general errors near 100, AAA, PC and
 * MC blocks at 200, 300 and 400, SQL at 900, and player, map, world and game blocks at 1100, 2100,
 * 4100 and 5100. Nothing checks that values are unique; two names sharing one value could not be
 * told apart by any code that compares numbers. Being const, the values are copied into each
 * compiled caller, so renumbering one needs every assembly that uses it rebuilt.
 */
namespace Common
{
    /// <summary>
    /// Deriving from GodNetClient.NetCore.ErrCode lets code refer to Common.ErrCode for both the
    /// codes below and any public static members of the base; a constant here with the same name as
    /// one in the base would hide it.
    /// </summary>
    public class ErrCode : GodNetClient.NetCore.ErrCode
    {
        /// <summary>
        /// General codes are 101 to 104, then 108 and 109; no name in this class has 105, 106 or
        /// 107. Being const ints, all codes here can serve as case labels in switch statements.
        /// </summary>
        public const int UNHANDLED_EXCEPTION = 101;
        public const int NO_RESPONSE = 102;
        public const int REQUEST_ERROR = 103;
        public const int NO_INIT_ERROR = 104;

        public const int OVERLOAD_ERROR = 108;

        public const int SERVICE_NOT_READY = 109;

        /// <summary>
        /// AAA block, 200 to 209 with no gaps, so the next free value is 210.
        /// </summary>
        public const int AAA_PLAYER_NODE_NOT_EXIST = 200;
        public const int AAA_PLAYER_BUSY = 201;
        public const int AAA_PLAYER_NOT_EXIST = 202;
        public const int AAA_PM_NOT_READY = 203;
        public const int AAA_FULL_UPDATE = 204;
        public const int AAA_HOT_UPDATE = 205;
        public const int AAA_ACCOUNT_TYPE_UNSUPPORTED = 206;
        public const int AAA_PLAYER_BAN = 207;
        public const int AAA_CREATE_PLAYER_FAILED = 208;
        public const int AAA_LINK_ERROR = 209;

        /// <summary>
        /// PC and MC blocks are short: 300 to 303 and 400 to 402.
        /// </summary>
        public const int PC_NO_PLAYER_MANAGER_AVALIABLE = 300;
        public const int PC_PLAYER_LOCKED = 301;
        public const int PC_PLAYER_NOT_EXIST = 302;
        public const int PC_PLAYER_DESTROYING = 303;

        public const int MC_PLAYER_NOT_IN_MAP = 400;
        public const int MC_PLAYER_ONLINE = 401;
        public const int MC_MANAGER_NOT_AVALIABLE = 402;

        //Sql
        public const int SQL_UNCONNECTED = 900;
        public const int SQL_REQUEST_ERROR = 901;
        public const int SQL_QUERY_FAIELD = 902;
        public const int SQL_INSERT_FAIELD = 903;
        public const int SQL_UPDATE_FAIELD = 904;
        public const int SQL_DELETE_FAIELD = 905;
        /// <summary>
        /// The two delete outcomes have distinct values, 905 and 906, so callers can tell them
        /// apart; the SQL block runs 900 to 906.
        /// </summary>
        public const int SQL_DELETE_NOTHING = 906;

        /// <summary>
        /// Player block, 1100 to 1160 with each value used once; the next free value is 1161. These
        /// numbers overlap ReqType, e.g. 1100 is both PLAYER_NOT_EXIST and ReqType.CLIENT_LOG, so a
        /// bare int only has meaning together with the table it came from.
        /// </summary>
        public const int PLAYER_NOT_EXIST = 1100;
        public const int PLAYER_CONNECTION_ERROR = 1101;
        public const int PLAYER_COOKIE_ERROR = 1102;
        public const int PLAYER_LINK_ERROR = 1103;
        public const int PLAYER_EXIST = 1104;
        public const int PLAYER_PRE_REQUEST_NOT_END = 1105;
        public const int PLAYER_NOT_IN_SOURCE_MAP = 1106;
        public const int PLAYER_SOURCE_TARGET_MAP_SAME_TYPE = 1107;
        public const int PLAYER_ALREADY_IN_TARGET_MAP = 1108;
        public const int PLAYER_ITEM_NOT_EXIST = 1109;
        public const int PLAYER_MAP_NOT_EXIST = 1110;
        public const int PLAYER_STAGE_NOT_AVAILABLE = 1111;
        public const int PLAYER_STAGE_NOT_EXIST = 1112;
        public const int PLAYER_GAME_NOT_EXIST = 1113;
        public const int PLAYER_EQUIPT_TYPE_POS_ERROR = 1114;
        public const int PLAYER_ITEM_ID_WRONG = 1115;
        public const int PLAYER_ITEM_NOT_ENOUGH = 1116;
        public const int PLAYER_EXP_NOT_ENOUGH = 1117;
        public const int PLAYER_JINGJIE_NOT_ENOUGH= 1118;
        public const int PLAYER_LEVEL_NOT_ENOUGH = 1119;
        public const int PLAYER_ITEM_MERGE_FORMULA_NOT_EXIST = 1120;
        public const int PLAYER_SKILL_RANK_UP_PIECE_NOT_ENOUGH= 1121;
        public const int PLAYER_SKILL_LEVEL_UP_EXP_NOT_ENOUGH = 1122;
        public const int PLAYER_SKILL_LEVEL_OVER_UPPER_LIMIT = 1123;
        public const int PLAYER_SKILL_ALREADY_HAVE = 1124;
        public const int PLAYER_SKILL_NOT_EXIST = 1125;
        public const int PLAYER_SKILL_RANK_OVER_UPPER_LIMIT = 1126;
        public const int PLAYER_STAGE_REPEAT_COUNT_FULL = 1127;
        public const int PLAYER_STAGE_NOT_ALLOW_USER_START = 1128;
        public const int PLAYER_SKILL_SKILL_SLOT_NOT_EXIST = 1129;
        public const int PLAYER_STAGE_COST_NOT_ENOUGH = 1130;
        public const int PLAYER_STAGE_FIRST_NOT_SUPPORT_MOP_UP = 1131;
        public const int PLAYER_STAGE_NOT_SUPPORT_MOP_UP = 1132;
        public const int PLAYER_USER_START_STAGE_REQUEST_ERROR = 1133;
        public const int PLAYER_EQUIP_TYPE_PROFESSION_ERROR = 1134;
        public const int PLAYER_EQUIP_LEVEL_NOT_ENOUGH = 1135;
        public const int PLAYER_EQUIP_RANK_NOT_ENOUGH = 1136;
        public const int PLAYER_EQUIP_LEVEL_OVER_UPPER_LIMIT = 1137;
        public const int PLAYER_EQUIP_RANK_OVER_UPPER_LIMIT = 1138;
        public const int PLAYER_EQUIP_REFINE_OVER_UPPER_LIMIT = 1139;
        public const int PLAYER_EQUIP_REFINE_MATERIAL_ERROR = 1140;
        public const int PLAYER_EQUIP_REFINE_MATERIAL_NOT_ENOUGH = 1141;
        public const int PLAYER_EQUIP_CAN_NOT_REFINE = 1142;
        public const int PLAYER_MONEY_NOT_ENOUGH = 1143;
        public const int PLAYER_GANWU_NOT_ENOUGH = 1144;
        public const int PLAYER_FUNCTION_LIMITED = 1145;
        public const int PLAYER_NOT_GM = 1146;
        public const int PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH = 1147;
        public const int PLAYER_NAME_NOT_EMPTY = 1148;
        public const int PLAYER_NAME_TOO_LONG = 1149;
        public const int PLAYER_NAME_TOO_ILLEGAL = 1150;
        public const int PLAYER_NOT_AT_HOME = 1151;
        public const int PLAYER_NOT_IN_THE_TRAVEL = 1152;
        public const int PLAYER_FOOD_NOT_ENOUGH = 1153;
        public const int PLAYER_HOME_FURNITURE_ALREADY_REPAIRED = 1154;
        public const int PLAYER_FOOD_FULL = 1155;
        public const int PLAYER_WORLD_MAP_NOT_ACTIVE = 1156;
        public const int PLAYER_MAP_NOT_ACTIVE = 1157;
        public const int PLAYER_HOME_RANDOM_REWARD_NOT_EXIST= 1158;
        public const int PLAYER_FURNITURE_NOT_REPAIRED = 1159;
        public const int PLAYER_FURNITURE_LEVEL_LIMIT = 1160;

        /// <summary>
        /// Map block, 2100 to 2121 with no gaps; the next free value is 2122.
        /// </summary>
        public const int MAP_NOT_EXIST = 2100;
        public const int MAP_BUILDING_NOT_EXIST = 2101;
        public const int MAP_ACTION_DISCARD = 2102;
        public const int MAP_END_USE_FURNITURE_FAILED = 2103;
        public const int MAP_MOVE_ACTION_DISCARD = 2104;
        public const int MAP_MOVE_ACTION_BREAK = 2105;
        public const int MAP_USE_FURNITURE_ACTION_DISCARD = 2106;
        public const int MAP_ENTITY_NOT_EXIST = 2107;
        public const int MAP_ENTITY_CLASS_ID_WRONG = 2108;
        public const int MAP_PLAYER_NOT_EXIST = 2109;
        public const int MAP_ACTION_START_FAILED = 2110;
        public const int MAP_ENTRY_POS_NOT_EXIST = 2111;
        public const int MAP_PLAYER_ALREADY_EXIST = 2112;
        public const int MAP_POS_CANNOT_STAND = 2113;
        public const int MAP_ENTRY_ENTITY_NOT_EXIST = 2114;
        public const int MAP_ENTRY_NOT_EXIST = 2115;
        public const int MAP_ENTRY_NOT_ACTIVE = 2116;
        public const int MAP_CHARACTER_ALREADY_CREATED = 2117;
        public const int MAP_CHARACTER_NOT_CREATED = 2118;
        public const int MAP_CHARACTER_DIE = 2119;
        public const int MAP_CHARACTER_COMP_NOT_EXIST = 2120;
        public const int MAP_DESTROYING = 2121;

        /// <summary>
        /// World block, 4100 to 4121 with no gaps; the next free value is 4122.
        /// </summary>
        public const int WORLD_STAGE_NOT_ACTIVED = 4100;
        public const int WORLD_STAGE_NOT_BATTLEABLE = 4101;
        public const int WORLD_COMPONENT_NOT_EXIST = 4102;
        public const int WORLD_PLAYER_NOT_OWNER = 4103;
        public const int WORLD_ALREADY_HAS_OWNER = 4104;
        public const int WORLD_STAGE_NOT_TOUCHABLE = 4105;
        public const int WORLD_AREA_NOT_UNLOCKED = 4106;
        public const int WORLD_AREA_FULL = 4107;
        public const int WORLD_CHARACTER_NOT_EXIST = 4108;
        public const int WORLD_STAGE_NOT_EXIST = 4109;
        public const int WORLD_STAGE_NOT_AREA_LOCK = 4110;
        public const int WORLD_PLAYER_NOT_EXIST = 4111;
        public const int WORLD_CHARACTER_NOT_LAND = 4112;
        public const int WORLD_STAGE_SUBMIT_NOT_MATCH = 4113;
        /// <summary>
        /// Has no WORLD_ prefix, but its value 4114 lies inside the world block.
        /// </summary>
        public const int ACTION_POWER_NOT_ENOUGH = 4114;
        public const int WORLD_NOT_IN_EXPLORE = 4115;
        public const int WORLD_ENTITY_NOT_VISIBLE = 4116;
        public const int WORLD_CHARACTER_NOT_IN_RANGE = 4117;
        public const int WORLD_START_POS_WRONG = 4118;
        public const int WORLD_EXPLORE_MOVE_PATH_LENGTH = 4119;
        public const int WORLD_STAGE_BEHAVIOUR_NOT_EXIST = 4120;
        public const int WORLD_CURE_NO_NEED = 4121;

        /// <summary>
        /// Game block, 5100 to 5109 with no gaps.
        /// </summary>
        public const int GAME_NOT_EXIST = 5100;
        public const int GAME_ROUND_NOT_MATCH = 5101;
        public const int GAME_NOT_ALLOW_FAST_FORWARD = 5102;
        public const int GAME_END = 5103;
        public const int GAME_ENTITY_NOT_EXIST = 5104;
        public const int GAME_POS_CANNOT_STAND = 5105;
        public const int GAME_PLAYER_NOT_EXIST = 5106;
        public const int GAME_PLAYER_NOT_CURRENT_ROUND = 5107;
        public const int GAME_NOT_WAITING_PLAYER_OPERATE = 5108;
        
        /// <summary>
        /// Set apart by a blank line, but its value 5109 still follows 5108 directly.
        /// </summary>
        public const int GAME_DESTROYING = 5109;
    }
}
