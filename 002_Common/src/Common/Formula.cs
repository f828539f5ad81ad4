/*
 * Holds the game's fixed caps and tuning constants and stateless helpers. The helpers convert
 * between rank, quality and fixed-point values, build localization keys and resource paths, and
 * derive values from config tables. These include skill property rows, a difficulty grade from a
 * level gap, name validation, the main monster of a group, character stats, world map progress and
 * explore score. Most helpers read ConfigManager and LanguageManager singletons, so those must be
 * loaded before any call. Rank and quality are linked by dividing or multiplying by 3, and several
 * display helpers use that link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Config;

namespace Common
{
    public class Formula
    {
        // 玩家最高境界
        public const Jingjie PlayerMaxJingjie = Jingjie.Daozhu;

        // 玩家技能最大等级
        public const int PlayerSkillMaxLevel = 200;

        // 玩家装备最大等级
        public const int PlayerEquipMaxLevel = 200;

        // 玩家装备最大强化次数
        public const int PlayerEquipMaxUpgradeLevel = 53;

        // 玩家装备最大精炼次数
        public static List<int> PlayerEquipMaxRefineTimesList = new List<int>() {
            0,
            1,
            2,
            3,
            3,
            4,
            5,
            5,
            6,
            7,
            7,
            8,
            9,
            9,
            10,
        };

        /// <summary>
        /// Equals the last index of PlayerEquipMaxRefineTimesList, which has 15 entries for ranks 0
        /// through 14.
        /// </summary>
        public const int MaxRank = 14;

        /// <summary>
        /// Cap on how many items one merge request may produce.
        /// </summary>
        public const int MaxMergeAmountAtATime = 999;

        // 旅行体力平衡
        public static float PlayerTravelCostJingliPerHour = 360f;

        // 增加随机故事次数的规则ID
        public static int HomeRandomRewardRuleId = 10010;
        // 间隔时间刷新故事
        public static float HomeRandomRewardRefreshInterval = 1200;
        // 洞府奖励数量
        public static int MaxHomeRandomRewardCount = 6;
        // 洞府奖励格子数量
        public static int MaxHomeRandomRewardSlot = 13;

        // 快速挂机时常
        public static float FastHangUpSeconds = 7200;
        // 首次洞府快速挂机时长
        public static float FirstFastHangUpHomeSeconds = 7200;
        // 首次摇钱树快速挂机时长
        public static float FirstFastHangUpFruitTreeSeconds = 172800;
        // 首次快速挂故事的时长
        public static float FirstFastHangUpHomeRandomRewardSeconds = 7200;
        // 每日免费快速挂机次数
        public static int DayFreeFastHangUpTimes = 1;

        #region Calc

        public static int CalcPlayerSkillSlotsCount(ItemType skillKind)
        {
            // Slot counts per skill kind. Any other ItemType logs an error and yields 0 slots
            // instead of throwing.
            switch (skillKind)
            {
                case ItemType.MainSkill:
                    return 1;
                case ItemType.ActiveSkill:
                    return 4;
                case ItemType.PassiveSkill:
                    return 4;
                default:
                    LogUtils.Error(string.Format("不支持该技能类型：{0}", skillKind));
                    return 0;
            }
        }

        public static int CalcPlayerSkillNextRank(int rank)
        {
            // Below rank 6 the next rank is one full quality band (3 ranks) up, so 3 goes to 6 and
            // 5 goes to 8. From rank 6 on it rises by one, so 6 goes to 7.
            if (rank < 6)
            {
                return rank + 3;
            }
            else
            {
                return rank + 1;
            }
        }

        public static int GetPlayerEquipMaxRefineTimes(int rank)
        {
            // Out-of-range ranks give 0 refines instead of an index exception, for example -1 or
            // 15.
            if (rank < 0 || rank >= PlayerEquipMaxRefineTimesList.Count)
            {
                return 0;
            }
            else
            {
                // Example: rank 4 gives 3 refines and rank 14 gives 10.
                return PlayerEquipMaxRefineTimesList[rank];
            }
        }

        public static float SecondToHour(float sec)
        {
            return sec / 3600;
        }

        public static float HourToSecond(float hour)
        {
            return hour * 3600;
        }

        public static float Int2Float(int val)
        {
            // Fixed-point scale of 10000, so 2500 becomes 0.25f.
            return val / 10000f;
        }

        public static int Float2Int(float val)
        {
            // The cast truncates toward zero, so anything finer than 1/10000 is dropped, and float
            // rounding can cost one unit.
            return (int)(val * 10000f);
        }
        #endregion

        #region 品质

        public static Quality Rank2Quality(int rank)
        {
            // Integer division puts ranks 0 to 2 in quality 0, 3 to 5 in quality 1, and so on.
            return (Quality)(rank / 3);
        }

        public static int Quality2Rank(Quality quality)
        {
            // Returns the lowest rank of the band. A round trip of rank 4 gives quality 1 and then
            // rank 3.
            return (int)quality * 3;
        }

        #endregion

        #region 实体

        public static string GetEcEntityName(int classId)
        {
            // Entity text keys follow entity_, entity_desc_ and entity_func_desc_ plus the
            // classId.
            return LanguageManager.Instance.GetText(string.Format("entity_{0}", classId));
        }

        public static string GetEcEntityDesc(int classId)
        {
            return LanguageManager.Instance.GetText(string.Format("entity_desc_{0}", classId));
        }

        public static string GetEcEntityFunctionDesc(int classId)
        {
            return LanguageManager.Instance.GetText(string.Format("entity_func_desc_{0}", classId));
        }

        public static string GetEcEntityIcon(int classId)
        {
            // This is a resource path, not a localization key.
            return string.Format("Entity/Entity_{0}", classId);
        }

        #endregion

        #region 道具

        public static string GetItemName(int id)
        {
            return LanguageManager.Instance.GetText(string.Format("item_{0}", id));
        }

        public static string GetItemTypeText(ItemType type)
        {
            return LanguageManager.Instance.GetEnumName(type);
        }

        public static string GetItemDesc(int id)
        {
            return LanguageManager.Instance.GetText(string.Format("item_desc_{0}", id));
        }

        public static string GetItemFuncDesc(int id)
        {
            return LanguageManager.Instance.GetText(string.Format("item_func_desc_{0}", id));
        }

        public static string GetSkillFunctionDesc(int id)
        {
            // Reads the skill's rank from its item row and passes level 1 to the overload. That
            // overload reads only the id, so neither value changes the text.
            SkillInfo info = ConfigManager.Instance.GetParser<SkillInfoParser>().Get(id);
            return GetSkillFunctionDesc(id, 1, info.ItemInfo.Rank);
        }

        public class ViewPropItem
        {
            public string PropName;
            public string PropValue;
        }

        public static List<ViewPropItem> CalcSkillViewProps(int skillId, int level, int rank)
        {
            // Rows for the skill's own passive props come first, then one group for each view
            // entity, in ViewPropEntities order.
            List<ViewPropItem> viewPropList = new List<ViewPropItem>();

            var info = ConfigManager.Instance.GetParser<SkillInfoParser>().Get(skillId);
            var propDict = BattleFormula.CalcSkillPassiveProps(info, level, rank);
            // classId 0 marks these rows as the skill's own, so FillViewProp uses only the generic
            // PropType name key for them.
            FillViewProp(0, propDict, viewPropList);

            foreach (var classId in info.ViewPropEntities)
            {
                // A prefab with a SkillComponent is shown through that component. Otherwise a
                // StatusPropComponent is tried, and a prefab with neither adds no rows.
                var entity = EntityManager.Instance.GetPrefab(classId);
                var skillComp = entity.GetComponent<SkillComponent>();
                if (skillComp != null)
                {
                    propDict = BattleFormula.CalcSkillProps(skillComp.Info.PropCfg, level, rank);
                    FillViewProp(classId, propDict, viewPropList);
                    continue;
                }
                var statusPropComp = entity.GetComponent<StatusPropComponent>();
                if (statusPropComp != null)
                {
                    propDict = BattleFormula.CalcSkillProps(statusPropComp.Info.PropCfg, level, rank);
                    FillViewProp(classId, propDict, viewPropList);
                    continue;
                }
            }

            return viewPropList;
        }

        /// <summary>
        /// Turns a prop dictionary into display rows. Value props get no row of their own; their
        /// amount is appended to the matching percent prop. The name key is either a per-entity key
        /// or the generic PropType key.
        /// </summary>
        private static void FillViewProp(int classId, Dictionary<PropType, int> props, List<ViewPropItem> viewPropList)
        {
            int value;
            string propValue;
            foreach (var prop in props)
            {
                // Skipping value props here stops their amounts from showing twice, once alone and
                // once after their percent prop.
                if (BattleFormula.IsSkillValueProp(prop.Key))
                {
                    continue;
                }

                var viewPropItem = new ViewPropItem();

                // 属性的值
                PropCfgInfoParser propCfgInfoParser = ConfigManager.Instance.GetParser<PropCfgInfoParser>();
                propValue = propCfgInfoParser.GetText(prop.Key, prop.Value);
                // 比例属性
                if (BattleFormula.IsSkillPercentProp(prop.Key))
                {
                    // For a percent prop, the paired value prop is looked up in the same
                    // dictionary. A zero or missing value leaves the percent text unchanged;
                    // otherwise the result reads like "percent text + value text".
                    value = 0;
                    var valueKey = BattleFormula.SkillPercentPropToValueProp(prop.Key);
                    props.TryGetValue(valueKey, out value);
                    if (value != 0)
                    {
                        // 百分比 + 数值
                        propValue += " + " + propCfgInfoParser.GetText(valueKey, value);
                    }
                }
                viewPropItem.PropValue = propValue;

                // 属性的名字
                if (classId > 0)
                {
                    viewPropItem.PropName = classId + "." + prop.Key;
                }

                // Falls back to the generic "PropType.<name>" key whenever the per-entity key has
                // no localized text.
                if (!LanguageManager.Instance.HasText(viewPropItem.PropName))
                {
                    viewPropItem.PropName = nameof(PropType) + "." + prop.Key;
                }

                viewPropList.Add(viewPropItem);
            }
        }

        /// <summary>
        /// level and rank are not read here; the text depends only on the localized
        /// skill_func_desc_ entry for id.
        /// </summary>
        public static string GetSkillFunctionDesc(int id, int level, int rank)
        {
            string text = LanguageManager.Instance.GetText(string.Format("skill_func_desc_{0}", id));
            // The lazy pattern matches each {key} separately, so "{a} and {b}" gives two matches
            // rather than one spanning both.
            var matches = System.Text.RegularExpressions.Regex.Matches(text, "{(.*?)}");
            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                // Each whole {key} is replaced by the localized text for key. string.Replace
                // replaces every copy, so a placeholder used twice is filled by its first match.
                text = text.Replace(match.Groups[0].Value, LanguageManager.Instance.GetText(match.Groups[1].Value));
            }
            return text;
        }

        #endregion

        #region 场景状态

        public static string GetStageStateDesc(int stageClassId, int state)
        {
            // State text key is ss_desc_<stage>_<state>.
            return LanguageManager.Instance.GetText(string.Format("ss_desc_{0}_{1}", stageClassId, state));
        }

        #endregion

        #region 杂绘

        public static string GetPictureName(int pictureId)
        {
            return LanguageManager.Instance.GetText(string.Format("picture_{0}", pictureId));
        }
        #endregion

        #region 地实图
        public static string GetStageName(int stageId)
        {
            return LanguageManager.Instance.GetText(string.Format("stage_{0}", stageId));
        }

        public static string GetStageDesc(int stageId)
        {
            return LanguageManager.Instance.GetText(string.Format("stage_desc_{0}", stageId));
        }

        #endregion

        #region 品阶

        public static string GetItemRankText(int rank)
        {
            return LanguageManager.Instance.GetText(string.Format("item_rank_{0}", rank));
        }

        public static string GetItemQualityText(Quality quality)
        {
            return LanguageManager.Instance.GetEnumName(quality);
        }

        public static string GetSkillRankText(int rank)
        {
            // Ranks 0 to 5 show the quality name of their band; from rank 6 on, each rank has its
            // own item_rank_ text.
            if (rank < 6)
            {
                return GetItemQualityText(Rank2Quality(rank));
            }
            else
            {
                return GetItemRankText(rank);
            }
        }
        #endregion

        #region 图标

        public static string GetPlayerImage(string icon)
        {
            return "Character/" + icon;
        }

        public static string GetPlayerIcon(string icon)
        {
            return "CharacterIcon/" + icon;
        }

        public static string GetMonsterIcon(int id)
        {
            return string.Format("Monster/{0}", id);
        }

        public static string GetUnrepairFurnitureName(int id)
        {
            return LanguageManager.Instance.GetText(string.Format("item_unrepair_{0}", id));
        }

        public static string GetUnrepairFurnitureDesc(int id)
        {
            return LanguageManager.Instance.GetText(string.Format("item_unrepair_desc_{0}", id));
        }
        #endregion

        public static Difficulty CalcDifficulty(float playerLevel, float monsterLevel)
        {
            // Positive when the monster is above the player. The player level chooses one of three
            // threshold sets (up to 5, up to 10, above 10), and the easy cases are checked before
            // the hard ones.
            var levelDiff = monsterLevel - playerLevel;
            // Example: player 4 against monster 6 gives a gap of 2, which is Nightmare. A gap of
            // 0.5 falls through to Normal.
            if (playerLevel <= 5)
            {
                if (levelDiff <= -4)
                {
                    return Difficulty.Brainless_2;
                }
                else if (levelDiff <= -3)
                {
                    return Difficulty.Brainless_1;
                }
                else if (levelDiff <= -2)
                {
                    return Difficulty.Brainless;
                }
                else if (levelDiff <= -1)
                {
                    return Difficulty.Easy;
                }
                else if (levelDiff >= 3)
                {
                    return Difficulty.Hell;
                }
                else if (levelDiff >= 2)
                {
                    return Difficulty.Nightmare;
                }
                else if (levelDiff >= 1)
                {
                    return Difficulty.Hard;
                }
                else
                {
                    return Difficulty.Normal;
                }
            }
            else if (playerLevel <= 10)
            {
                // Example: player 8 against monster 12 gives a gap of 4, which is Nightmare. A gap
                // of -2 is Normal here, while it is Brainless for players up to level 5.
                if (levelDiff <= -12)
                {
                    return Difficulty.Brainless_2;
                }
                else if (levelDiff <= -9)
                {
                    return Difficulty.Brainless_1;
                }
                else if (levelDiff <= -6)
                {
                    return Difficulty.Brainless;
                }
                else if (levelDiff <= -3)
                {
                    return Difficulty.Easy;
                }
                else if (levelDiff >= 6)
                {
                    return Difficulty.Hell;
                }
                else if (levelDiff >= 4)
                {
                    return Difficulty.Nightmare;
                }
                else if (levelDiff >= 1)
                {
                    return Difficulty.Hard;
                }
                else
                {
                    return Difficulty.Normal;
                }
            }
            else
            {
                // Above level 10 only the harder thresholds widen: Nightmare needs a gap of 5 and
                // Hell needs 10. Player 20 against monster 24 is only Hard.
                if (levelDiff <= -12)
                {
                    return Difficulty.Brainless_2;
                }
                else if (levelDiff <= -9)
                {
                    return Difficulty.Brainless_1;
                }
                else if (levelDiff <= -6)
                {
                    return Difficulty.Brainless;
                }
                else if (levelDiff <= -3)
                {
                    return Difficulty.Easy;
                }
                else if (levelDiff >= 10)
                {
                    return Difficulty.Hell;
                }
                else if (levelDiff >= 5)
                {
                    return Difficulty.Nightmare;
                }
                else if (levelDiff >= 1)
                {
                    return Difficulty.Hard;
                }
                else
                {
                    return Difficulty.Normal;
                }
            }
        }

        /// <summary>
        /// Returns 0 for an acceptable name, otherwise a nonzero code. A space and a banned
        /// punctuation mark share one code.
        /// </summary>
        public static int CheckNameLegal(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return 1148;
            }
            else if (name.Length > 32)
            {
                return 1149;
            }
            else if (name.Contains(" "))
            {
                return 1150;
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(name, "[`~!@#$^&*()=|{}':%;',\\[\\].<>/?~！@#￥……&*（）——|{}【】‘；：”“'。，、？]"))
            {
                return 1150;
            }

            return 0;
        }

        /// <summary>
        /// 获取主要怪物 有强度概念的时候优先取强度高的，否则根据配置表索引设置
        /// </summary>
        /// <param name="monsters"></param>
        /// <returns></returns>
        public static int GetMainMonster(List<GameMonsterInfo> monsters)
        {
            // An empty or null list, or any monster without a StageMonsterArrayMonsterInfo row,
            // gives 0.
            if (monsters == null || monsters.Count == 0)
            {
                return 0;
            }

            List<int> monsterIds = new List<int>();
            var parser = ConfigManager.Instance.GetParser<StageMonsterArrayMonsterInfoParser>();
            StageMonsterArrayMonsterInfo info;
            foreach (var monster in monsters)
            {
                info = parser.Get(monster.Id);
                if (info == null)
                {
                    return 0;
                }

                // Only strong formation types count as candidates; all other types are left out of
                // this first pass.
                switch (info.MonsterArrayType)
                {
                    case MonsterArrayType.NearStrong:
                    case MonsterArrayType.MediumStrong:
                    case MonsterArrayType.FarStrong:
                        monsterIds.Add(info.Id);
                        break;
                }
            }

            // With no strong monster at all, every monster becomes a candidate.
            if (monsterIds.Count == 0)
            {
                foreach (var monster in monsters)
                {
                    monsterIds.Add(monster.Id);
                }
            }

            List<int> monsterIdsOfMax = new List<int>();
            int monsterCountOfMax = 0;
            // Picks the id or ids that appear most often. Example: [A, A, B] keeps only A, and [A,
            // B] keeps both.
            var monsterIdGroup = monsterIds.GroupBy(x => x);
            foreach (var group in monsterIdGroup)
            {
                int count = group.Count();
                if (count > monsterCountOfMax)
                {
                    monsterCountOfMax = count;
                    monsterIdsOfMax.Clear();
                    monsterIdsOfMax.Add(group.Key);
                }
                else if (count == monsterCountOfMax)
                {
                    monsterIdsOfMax.Add(group.Key);
                }
            }

            List<int> monsterIdsCandidate = new List<int>();
            var maxType = MonsterArrayType.None;
            foreach (var monsterId in monsterIdsOfMax)
            {
                info = parser.Get(monsterId);
                // Ties on count are broken by the highest MonsterArrayType by enum order. Starting
                // from None means even None-typed ids are kept on equality.
                if (info.MonsterArrayType > maxType)
                {
                    maxType = info.MonsterArrayType;
                    monsterIdsCandidate.Clear();
                    monsterIdsCandidate.Add(info.Id);
                }
                else if (info.MonsterArrayType == maxType)
                {
                    monsterIdsCandidate.Add(info.Id);
                }
            }

            // Any tie still left is settled by a random pick from RandomUtils.
            var index = RandomUtils.Range(0, monsterIdsCandidate.Count);
            return monsterIdsCandidate[index];
        }

        public static Dictionary<PropType, int> CalcCharacterProps(Profession profession, int level, Jingjie jingJie)
        {
            ProfessionInfo professtionInfo = ConfigManager.Instance.GetParser<ProfessionInfoParser>().Get(profession);
            LevelPropParser parser = ConfigManager.Instance.GetParser<LevelPropParser>();
            // Level props come from the profession's level table at the character level. Realm
            // props come from its realm table, indexed by the Jingjie enum value.
            var levelProps = parser.GetProps(professtionInfo.LevelPropId, level);
            var jingjieProps = parser.GetProps(professtionInfo.JingjiePropId, (int)jingJie);
            return BattleFormula.AddProps(levelProps, jingjieProps);
        }

        public static Dictionary<PropType, int> CalcCharacterAllProps(Profession profession, int level, Jingjie jingJie, List<ItemData> furnitures)
        {
            var characterProps = CalcCharacterProps(profession, level, jingJie);
            var propDict = new Dictionary<PropType, int>();
            // Each furniture item adds the prop of its configured type at the item's own furniture
            // level. Items of the same PropType are summed, so two Attack pieces worth 10 and 15
            // add 25. Pieces with PropType.None add nothing.
            foreach (var f in furnitures)
            {
                var param = f.GetParam<ItemParamFurniture>();
                var furnitureInfo = f.Info.PartInfo as FurnitureInfo;
                if (furnitureInfo.PropType != PropType.None)
                {
                    var prop = ConfigManager.Instance.GetParser<LevelPropParser>().GetProp(furnitureInfo.PropId, param.Level, furnitureInfo.PropType);
                    if (propDict.ContainsKey(furnitureInfo.PropType))
                    {
                        propDict[furnitureInfo.PropType] += prop;
                    }
                    else
                    {
                        propDict[furnitureInfo.PropType] = prop;
                    }
                }
            }
            // The summed furniture props are then merged with the level and realm props by
            // BattleFormula.AddProps.
            return BattleFormula.AddProps(characterProps, propDict);
        }

        // 计算世界地图进度
        public static int CalcWorldMapProgress(PlayerWorldMapData data)
        {
            if (data == null)
            {
                return 0;
            }

            // 取配置参数
            var mapWorldParser = ConfigManager.Instance.GetParser<MapWorldEntityInfoParser>();
            // Goes from the world map index to the map's container, from the container to its root
            // entity, and from that entity to its AreaAgentComponent. The component's PosAreaDict
            // lists the positions that count toward progress.
            var mapClassId = ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(data.Index).ClassId;
            var rootEntityClassId = ContainerManager.Instance.GetInfo(mapClassId).RootEntityClassId;
            var mapEntity = EntityManager.Instance.GetPrefab<AreaAgentComponent>(rootEntityClassId);
            var areaAgentComponentInfo = mapEntity.Info;

            int posProgress = 0;
            // Unlocked positions outside PosAreaDict are ignored.
            foreach (var p in data.UnlockPosSet)
            {
                if (areaAgentComponentInfo.PosAreaDict.ContainsKey(p))
                {
                    posProgress++;
                }
            }
            // Each counted position is worth Const.WorldGridProgress, and the total is capped at
            // the map's maximum position-unlock progress.
            int progress = Math.Min(Const.WorldGridProgress * posProgress, mapWorldParser.GetMaxPosUnlockProgress(data.Index));

            // 事件加进度
            var entities = ConfigManager.Instance.GetParser<MapWorldEntityInfoParser>().GetByMap(data.Index);
            foreach (var entity in entities)
            {
                int state;
                if (data.EntityStateDict.TryGetValue(entity.EntityId, out state))
                {
                    // An event adds its Progress when its stored state is negative or equals its
                    // CompleteState. Events with no stored state add nothing.
                    if (state < 0 || state == entity.CompleteState)
                    {
                        progress += entity.Progress;
                    }
                }
            }

            // Scaled by 10000 through Float2Int; progress 50 out of a maximum 200 gives 2500.
            return Float2Int((float)progress / mapWorldParser.GetMaxProgress(data.Index));
        }

        // 计算探索分值
        public static int CalcExploreScore(Dictionary<int, int> awardDict, Player player)
        {
            int score = 0;
            // Each award key is resolved through player.GetItem, and its ItemInfo.Score is
            // multiplied by the award count.
            foreach (var award in awardDict)
            {
                var itemData = player.GetItem(award.Key);
                score += CalcExploreScore(itemData.Info, award.Value);
            }
            return score;
        }

        public static int CalcExploreScore(ItemInfo itemInfo, int count)
        {
            // Example: Score 5 with count 3 gives 15.
            return itemInfo.Score * count;
        }
    }
}
