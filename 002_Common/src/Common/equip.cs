/*
 * Defines the equipment config row and the equipment state stored on an item. EquipInfo is linked
 * to its item and type by EquipInfoParser and creates an ItemParamEquip for a new item.
 * ItemParamEquip is the MessagePack-serialized level, exp, upgrade and refine data that SplitItem
 * and levelling read.
 */
using System.Collections.Generic;
using MessagePack;
using System;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    [ConfigAttribute("Config/equip.csv", typeof(KeyCsvParser<,>), ParsePhase.Config)]
    public class EquipInfo : ItemPartInfo, IConfig
    {
        [CsvKeyAttribute]
        public int ClassId;
        [CsvColumnAttribute]
        public List<PlayerViewPart> ViewParts;
        [CsvColumnAttribute]
        public PropType MainPropType;
        [CsvColumnAttribute]
        public int MainPropId;
        [CsvColumnAttribute]
        public int MainUpgradePropId;
        [CsvColumnAttribute]
        public PropType SecPropType;
        [CsvColumnAttribute]
        public int SecPropId;
        [CsvColumnAttribute]
        public int SecUpgradePropId;

        [CsvColumnAttribute]
        public List<PropType> RefinePropTypes;
        [CsvColumnAttribute]
        public int RefinePropId;

        /// <summary>
        /// Not read from the CSV; EquipInfoParser.PostParse sets it.
        /// </summary>
        public EquipTypeInfo TypeInfo;

        public bool CanRefine => RefinePropTypes.Count > 0;

        public override void GenerateItemParams(ItemData item)
        {
            // An item that already has an ItemParamEquip keeps it unchanged.
            if (item.ExistParam(typeof(ItemParamEquip)))
            {
                return;
            }
            ItemParamEquip param = new ItemParamEquip()
            {
                Level = 1,
                Exp = 0,
                UpgradeLevel = 1,
                RefineLevel = new List<int>(),
            };
            // One refine level per refine prop type, each starting at 1, so a new item has
            // GetRefineTimes 0.
            for (int i = 0; i < RefinePropTypes.Count; i++)
            {
                param.RefineLevel.Add(1);
            }
            item.AddParam(param);
        }
    }

    [MessagePackObject]
    [Serializable]
    public class ItemParamEquip : ItemParam
    {
        /// <summary>
        /// Integer keys fix the MessagePack field layout; renumbering them stops stored data from
        /// reading back correctly.
        /// </summary>
        [Key(0)]
        public int Level;
        [Key(1)]
        public int Exp;
        [Key(2)]
        public int UpgradeLevel;
        [Key(3)]
        public List<int> RefineLevel;

        public int GetRefineTimes()
        {
            int refineTimes = 0;
            if (RefineLevel != null)
            {
                foreach (int refineLevel in RefineLevel)
                {
                    // Each slot counts its level minus 1; e.g. levels 1, 3 and 2 give 3, and a
                    // null list gives 0.
                    refineTimes += refineLevel - 1;
                }
            }
            return refineTimes;
        }

        public (int, int) CalcNextLevelAndExp(int exp)
        {

            int nextlevel = Level;
            int nextExp = Exp + exp;
            EquipUpgradeInfoParser upgradeInfoParser = ConfigManager.Instance.GetParser<EquipUpgradeInfoParser>();
            EquipUpgradeInfo upgradeInfo = upgradeInfoParser.Get(UpgradeLevel);
            int limit = upgradeInfo.LevelLimit;
            LevelExpParser levelExpParser = ConfigManager.Instance.GetParser<LevelExpParser>();
            int expRequire = levelExpParser.GetLevelUpExp(LevelExpParser.PLAYER_EQUIP_LEVEL_UP_ID, nextlevel);

            // Levels up at most once, and only while below the upgrade level's LevelLimit; e.g.
            // Level 5, Exp 80, adding 50 with 100 needed and limit 10 gives (6, 30). At the limit,
            // exp still accumulates but the level stays.
            if (nextlevel < limit)
            {
                if (nextExp >= expRequire)
                {
                    //不考虑Exp经验超过升级Exp的几倍情况
                    nextlevel += 1;
                    nextExp -= expRequire;
                }
            }
            return (nextlevel, nextExp);
        }

        public override ushort GetOpCode()
        {
            return 24693;
        }
    }
}
