/*
 * Gives request ids readable names grouped by channel. PacketId_Player holds one constant per
 * player operation, and PM_PacketId holds the player-manager connect request. Every value is
 * copied from the matching ReqType constant, so ReqType stays the single source of the numbers and
 * these classes only rename them. Because these are const fields, code that uses them gets the
 * number compiled in and must be rebuilt to pick up a changed ReqType value.
 */
namespace Common
{
    /// <summary>
    /// Request ids of the player channel, by operation; the values are ReqType's.
    /// </summary>
    public static class PacketId_Player
    {
        /// <summary>
        /// Each name is its ReqType constant without the PLAYER_ prefix, in PascalCase, and the
        /// list is kept in alphabetical order. A new operation needs its ReqType constant first.
        /// </summary>
        public const int ChangeIcon = ReqType.PLAYER_CHANGE_ICON;
        public const int ChangeName = ReqType.PLAYER_CHANGE_NAME;
        /// <summary>
        /// The alphabetical order keeps related operations together: the Debug, Explore, Game, Get,
        /// Item, Skill and Stage entries each form one block.
        /// </summary>
        public const int DebugApplySkill = ReqType.PLAYER_DEBUG_APPLY_SKILL;
        public const int DebugChangeEquip = ReqType.PLAYER_DEBUG_CHANGE_EQUIP;
        public const int DebugGiveItem = ReqType.PLAYER_DEBUG_GIVE_ITEM;
        public const int DebugMove = ReqType.PLAYER_DEBUG_MOVE;
        public const int DebugSetEquipLevel = ReqType.PLAYER_DEBUG_SET_EQUIP_LEVEL;
        public const int DebugSetLevel = ReqType.PLAYER_DEBUG_SET_LEVEL;
        public const int DebugSetSkillLevel = ReqType.PLAYER_DEBUG_SET_SKILL_LEVEL;
        public const int DebugSetSkillRank = ReqType.PLAYER_DEBUG_SET_SKILL_RANK;
        public const int DebugStartStage = ReqType.PLAYER_DEBUG_START_STAGE;
        public const int EndTravel = ReqType.PLAYER_END_TRAVEL;
        public const int EquipLevelUp = ReqType.PLAYER_EQUIP_LEVEL_UP;
        public const int EquipRefine = ReqType.PLAYER_EQUIP_REFINE;
        public const int EquipSkill = ReqType.PLAYER_EQUIP_SKILL;
        public const int EquipUpgrade = ReqType.PLAYER_EQUIP_UPGRADE;
        /// <summary>
        /// Explore and each of its follow-up operations (create character, end, move, stop) have
        /// their own id; they do not share one request.
        /// </summary>
        public const int Explore = ReqType.PLAYER_EXPLORE;
        public const int ExploreCreateCharacter = ReqType.PLAYER_EXPLORE_CREATE_CHARACTER;
        public const int ExploreEnd = ReqType.PLAYER_EXPLORE_END;
        public const int ExploreMove = ReqType.PLAYER_EXPLORE_MOVE;
        public const int ExploreStop = ReqType.PLAYER_EXPLORE_STOP;
        public const int FastHangUp = ReqType.PLAYER_FAST_HANG_UP;
        public const int FurnitureLevelUp = ReqType.PLAYER_FURNITURE_LEVEL_UP;
        public const int GameFastForward = ReqType.PLAYER_GAME_FAST_FORWARD;
        public const int GameNextRound = ReqType.PLAYER_GAME_NEXT_ROUND;
        public const int GameStart = ReqType.PLAYER_GAME_START;
        public const int GetAchievementReward = ReqType.PLAYER_GET_ACHIEVEMENT_REWARD;
        public const int GetFixedReward = ReqType.PLAYER_GET_FIXED_REWARD;
        public const int GetFruitTreeReward = ReqType.PLAYER_GET_FRUIT_TREE_REWARD;
        public const int GetHangUpReward = ReqType.PLAYER_GET_HANG_UP_REWARD;
        public const int GetHomeRandomReward = ReqType.PLAYER_GET_HOME_RANDOM_REWARD;
        public const int GetWorldMapProgressReward = ReqType.PLAYER_GET_WORLD_MAP_PROGRESS_REWARD;
        public const int ItemMerge = ReqType.PLAYER_ITEM_MERGE;
        public const int ItemSplit = ReqType.PLAYER_ITEM_SPLIT;
        public const int LeaveGame = ReqType.PLAYER_LEAVE_GAME;
        public const int LeaveMap = ReqType.PLAYER_LEAVE_MAP;
        public const int MopUpStage = ReqType.PLAYER_MOP_UP_STAGE;
        public const int OpenChest = ReqType.PLAYER_OPEN_CHEST;
        public const int RepairFurniture = ReqType.PLAYER_REPAIR_FURNITURE;
        public const int SkillLevelUp = ReqType.PLAYER_SKILL_LEVEL_UP;
        public const int SkillMerge = ReqType.PLAYER_SKILL_MERGE;
        public const int SkillRankUp = ReqType.PLAYER_SKILL_RANK_UP;
        public const int StageBattle = ReqType.PLAYER_STAGE_BATTLE;
        /// <summary>
        /// StageStage is named exactly after PLAYER_STAGE_STAGE in ReqType and is used as it
        /// stands.
        /// </summary>
        public const int StageStage = ReqType.PLAYER_STAGE_STAGE;
        public const int StageTouch = ReqType.PLAYER_STAGE_TOUCH;
        public const int StartDebugGame = ReqType.PLAYER_START_DEBUG_GAME;
        public const int StartStage = ReqType.PLAYER_START_STAGE;
        public const int StartTravel = ReqType.PLAYER_START_TRAVEL;
        public const int TakeOffEquip = ReqType.PLAYER_TAKE_OFF_EQUIP;
        public const int TakeOffSkill = ReqType.PLAYER_TAKE_OFF_SKILL;
        public const int Upgrade = ReqType.PLAYER_UPGRADE;
        public const int WearEquip = ReqType.PLAYER_WEAR_EQUIP;
        public const int WorldCure = ReqType.PLAYER_WORLD_CURE;
        public const int WorldTransfer = ReqType.PLAYER_WORLD_TRANSFER;
    }

    /// <summary>
    /// Request ids of the player-manager channel; the values are ReqType's.
    /// </summary>
    public static class PM_PacketId
    {
        /// <summary>
        /// Kept in a separate class because it names a PM_-prefixed ReqType constant rather than a
        /// PLAYER_ one.
        /// </summary>
        public const int Connect = ReqType.PM_CONNECT;
    }
}
