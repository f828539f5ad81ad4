/*
 * Describes skills from Config/skill.csv, keyed by ClassId and tied to the item with the same id,
 * and gives skill items an ItemParamSkill carrying level and rank. SkillInfoParser's PostParse
 * links each skill and its ItemInfo both ways and groups skills by that item's ItemType.
 * ItemInfoParser must therefore be parsed first.
 */
using Config;
using Config.Parser;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 修改记录 Config/skill.csv
    /// 点击右键 Tools/BuildTable
    /// </summary>
    [Config("Config/skill.csv", typeof(KeyCsvParser<,>))]
    public class SkillInfo : ItemPartInfo, IConfig
    {
        [CsvKey]
        public int ClassId;
        [CsvColumn]
        public int EcEntityId;
        [CsvColumn]
        public int PassivePropId;
        [CsvColumn]
        public Dictionary<PropType, int> PassivePropFactors;
        [CsvColumn]
        public List<int> PassiveStatusIdList;
        [Tooltip("需要显示在属性列表中的技能、状态")]
        [CsvColumn]
        public List<int> ViewPropEntities;
        [Tooltip("显示属性黑名单，列出需要隐藏的属性")]
        [CsvColumn]
        public List<string> ViewPropBlackList;

        public override void GenerateItemParams(ItemData item)
        {
            // Adds at most one skill param per item. An existing param is kept; otherwise a new
            // one starts at level 1 with the rank from the item's config.
            if (item.ExistParam(typeof(ItemParamSkill)))
            {
                return;
            }
            var param = new ItemParamSkill();
            param.Level = 1;
            param.Rank = item.Info.Rank;
            item.AddParam(param);
        }
    }

    [Serializable]
    [MessagePack.MessagePackObject(false)]
    public class ItemParamSkill : ItemParam
    {
        /// <summary>
        /// The MessagePack Key indices fix each field's serialized position, so changing them
        /// breaks reading data already written.
        /// </summary>
        [MessagePack.Key(0)]
        public int Level = 1;

        [MessagePack.Key(1)]
        public int Rank = 1;   // 段位

        public override UInt16 GetOpCode()
        {
            return 19265;
        }
    }

    public class SkillInfoParser : KeyCsvParser<SkillInfo, int, SkillInfoDeserializer>
    {
        public const int SKILL_PIECE_OFFSET = 2000;

        private Dictionary<ItemType, List<SkillInfo>> SkillKind2Info = new Dictionary<ItemType, List<SkillInfo>>();
        public override void PostParse()
        {
            base.PostParse();
            // Each skill ClassId must be an item id, and each list keeps GetAll order.
            foreach (var info in GetAll())
            {
                ItemInfo itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(info.ClassId);
                List<SkillInfo> list;
                if (!SkillKind2Info.TryGetValue(itemInfo.ItemType, out list))
                {
                    list = new List<SkillInfo>();
                    SkillKind2Info.Add(itemInfo.ItemType, list);
                }
                list.Add(info);
                itemInfo.PartInfo = info;
                info.ItemInfo = itemInfo;
            }
        }

        /// <summary>
        /// Returns the cached list, or null when no skill has that item type.
        /// </summary>
        public List<SkillInfo> GetSkillsByKind(ItemType skillKind)
        {
            List<SkillInfo> list;
            SkillKind2Info.TryGetValue(skillKind, out list);
            return list;
        }
    }
}
