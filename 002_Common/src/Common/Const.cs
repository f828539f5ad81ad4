/*
 * Shared game-wide settings: compile-time const values and static fields, mostly numeric ids,
 * timings and item-type lists, plus GetMapDefClassId, which maps a MapType to a class id. The
 * static fields are not readonly, so any code may reassign them at runtime, and each list is a
 * single shared instance that any caller can modify.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class Const
    {
        private const int HANDLE_START = 204;
        
        /// <summary>
        /// These satisfy 204 + 6 = 210 for LOCAL_LOG_HANDLE plus PRE_HANDLE_COUNT against
        /// AAA_HANDLE, but each is its own literal, so changing one leaves the others as they are.
        /// </summary>
        public const int LOCAL_LOG_HANDLE = 204;
        public const int PRE_HANDLE_COUNT = 6;
        public const int AAA_HANDLE = 210;

        /// <summary>
        /// Loopback address and port as compile-time constants, so their values are copied into
        /// every assembly that reads them and a change needs those assemblies rebuilt.
        /// </summary>
        public const string Ip = "127.0.0.1";
        public const int Port = 9222;
        
        public const string CONFIG_PATH = "Config/";
        public const string EC_CONFIG_PATH = "Config/EC/";

        public const float Epsilon = 1e-05f;

        public const int MonsterFaction = 127;

        public const int GameMaxRound = 2000;
        public static int DEF_NODE_WEIGHT = 10000;

        /// <summary>
        /// Entity id bounds in ascending order, 1 &lt; 500 &lt; 1000; nothing here enforces that
        /// order.
        /// </summary>
        public const int RootEntityId = 1;
        public const int ManualConfigEtityIdMax = 500;
        public const int PreConfigEntityIdMax = 1000;

        public const int MoneyId = 1;
        public const int DiamonId = 2;

        public const int PlayerExpItemId = 50;
        public const int TiliId = 52;
        public const int GanwuId = 53;
        public const int JingliId = 54;
        public const int FastHangUpItemId = 100;

        public const float HomeRandomBehPadding = 0.5f;
        

        /// <summary>
        /// Both DateTimes here are built with DateTimeKind.Utc, so comparing them with other UTC
        /// values needs no conversion.
        /// </summary>
        public static DateTime DailyStartTimeUtc = new DateTime(2020, 6, 7, 20, 0, 0, DateTimeKind.Utc);

        public static float GameRoundOperateTime = 30f;
        public static float GameRoundOverTime = 2;
        public static float GameEndDestroyDelay = 180;
        public static float GameOfflineDestroyDelay = 300;
        public static float GameRoundPrepareTime = 1;

        public static string DefPlayerIcon = "1";
        public static string DefPlayerName = "";

        public static float GameGridSize = 1.5f;
        public static float EditorGridSize = 0.5f;

        /// <summary>
        /// A single-element list holding Pos2d.Zero; like the other lists, it is one shared mutable
        /// instance.
        /// </summary>
        public static List<Pos2d> DefRange = new List<Pos2d>
        {
            Pos2d.Zero,
        };
        
        /// <summary>
        /// Returns 200 for MapType.Corporation; every other value logs an error and returns 0, so 0
        /// signals an unsupported type.
        /// </summary>
        public static int GetMapDefClassId(MapType mapType)
        {
            switch (mapType)
            {
                case MapType.Corporation: return 200;
                default:
                    LogUtils.Error($"GetMapDefClassId mapType unsupported, mapType:{mapType}");
                    return 0;
            }
        }

        public static string WORLD_STAGE_CLICK_MASK = "Click";
        public static string UI_MASK = "UI";

        public static float DefTurnTime = 0.5f;
        public static DateTime DATETIME_NONE = new DateTime(2099, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static float GameMoveTime = 0.5f;

        public static float ElementTypeFactor = 1.3f;
        
        public static int DebugGameClassId = 1999;
        public static int WorldItemEntityId = 9999;
        
        /// <summary>
        /// Holds exactly the union of EquipTypes and SkillTypes, but as a separate list, so adding
        /// a type to either of those does not add it here.
        /// </summary>
        public static List<ItemType> ExpensiveItemTypes = new List<ItemType>()
        {
            ItemType.Sword,
            ItemType.Bell,
            ItemType.Pot,
            ItemType.Jade,
            ItemType.ActiveSkill,
            ItemType.MainSkill,
            ItemType.PassiveSkill,
        };
        
        /// <summary>
        /// Contains only Sword, which also appears in EquipTypes and ExpensiveItemTypes.
        /// </summary>
        public static List<ItemType> WeaponTypes = new List<ItemType>()
        {
            ItemType.Sword,
        };

        public static List<ItemType> EquipTypes = new List<ItemType>()
        {
            ItemType.Sword,
            ItemType.Bell,
            ItemType.Pot,
            ItemType.Jade,
        };

        public static List<ItemType> SkillTypes = new List<ItemType>()
        {
            ItemType.MainSkill,
            ItemType.ActiveSkill,
            ItemType.PassiveSkill,
        };
        
        public static List<ItemType> SkillPieceTypes = new List<ItemType>()
        {
            ItemType.MainSkillPiece,
            ItemType.ActiveSkillPiece,
            ItemType.PassiveSkillPiece,
        };
        
        public static List<float> BattleSpeeds =new List<float>() { 1, 2 };
        
        public static int OPEN_CHEST_MAX_COUNT = 10;
        
        public static int MoveActionPower = 10;
        /// <summary>
        /// Initialized from PlayerExpItemId, so it starts at 50.
        /// </summary>
        public static int CureActionPower = PlayerExpItemId;
        
        public static int ExploreActionId = 22000;
        public static int FoodId = 55;
        public static int FruitId = 56;
        public static int ExploreFoodCost = 1;
        public static float WorldMoveTime = 0.2f;
        
        public static int WorldTranserActionId = 22001;
        public static int WorldGridProgress = 1;
        public static int WorldGridProgressRedundance = 10;
        
        public static int GachaId = 6000;
        public static int FruitTreeGuideFixedRewardId = 4;

        //修理家具引导领取的三份修理材料（固定奖励）
        public static int GetRepairMaterialFixedRewardId = 1;
        public static int GetRepairMaterialSecondFixedRewardId = 2;
        public static int GetRepairMaterialThirdFixedRewardId = 3;
        //修理家具引导修理的家具
        public static int BedId = 8001;
        public static int CabinetId = 8002;
        public static int FlowerStandId = 8003;
    }
}
