/*
 * Builds, for each item id, a list of the ways the item can be obtained. Each entry pairs an
 * ItemGetType with a parameter, and the entries come from the item_get.csv rows, merge recipes,
 * repeatable stage rewards and gacha-eligible skill items. Init has to run after configs are
 * loaded and before Get. It never clears the dictionary, so a second call appends every source
 * again. Ids in IgnoreItemId are removed once all sources are added. Get returns the shared list
 * itself.
 */
using System;
using System.Collections.Generic;
using Config;

namespace Common
{
    /// <summary>
    /// Generated from Config/item_get.csv
    /// </summary>
    [Config.ConfigAttribute("Config/item_get.csv", typeof(Config.Parser.CsvParser<ItemGetInfo>))]
    public class ItemGetInfo: Config.IConfig
    {
        [Config.Parser.CsvColumnAttribute] public int Id;
        [Config.Parser.CsvColumnAttribute] public ItemGetType ItemGetType = default;
        [Config.Parser.CsvColumnAttribute] public string Param;
    }

    public class ItemGetManager
    {
        public static ItemGetManager Instance = new ItemGetManager();

        /// <summary>
        /// The parameter is the csv Param string, null for merge and gacha, the ElementType for
        /// secret-area stages, or the stage Id for other stages.
        /// </summary>
        Dictionary<int, List<(ItemGetType, object)>> GetInfoDict;
        public List<int> IgnoreItemId;

        public ItemGetManager()
        {
            GetInfoDict = new Dictionary<int, List<(ItemGetType, object)>>();

            // The Enum.Parse entries and the direct casts give the same ExpMoney values, so the
            // list has duplicates; they only repeat a harmless Remove. The list is public, so
            // changes made before Init take effect.
            IgnoreItemId = new List<int>
            {
                (int) Enum.Parse(typeof(ExpMoney), "Exp"),
                (int) Enum.Parse(typeof(ExpMoney), "Gold"),

                (int) ExpMoney.Exp,
                (int) ExpMoney.Gold,

                (int) Enum.Parse(typeof(ItemType), "Money"),
                (int) Enum.Parse(typeof(ItemType), "Sword"),
                (int) Enum.Parse(typeof(ItemType), "Furniture"),

                (int) Enum.Parse(typeof(ItemGetType), "Stage"),
            };
        }

        public void Init()
        {
            foreach (var info in ConfigManager.Instance.GetParser<ItemGetInfoParser>().Get())
            {
                if (!GetInfoDict.TryGetValue(info.Id, out var list))
                {
                    list = new List<(ItemGetType, object)>();
                    GetInfoDict.Add(info.Id, list);
                }
                // csv rows keep their file order and come before every generated source.
                list.Add((info.ItemGetType, info.Param));
            }

            //合成
            foreach (var info in ConfigManager.Instance.GetParser<ItemMergeInfoParser>().GetAll())
            {
                if (!GetInfoDict.TryGetValue(info.ProductId, out var list))
                {
                    list = new List<(ItemGetType, object)>();
                    GetInfoDict.Add(info.ProductId, list);
                }
                // Merge products record only the source type; the recipe is not kept.
                list.Add((ItemGetType.ItemMerge, null));
            }

            // Stage
            {
                var stages = ConfigManager.Instance.GetParser<StageInfoParser>().GetAll();
                var rewardRuleInfo = ConfigManager.Instance.GetParser<RewardRuleInfoParser>();
                HashSet<int> hashSet = new HashSet<int>();
                foreach (var info in stages)
                {
                    // Only stages with Repeat -1 and RepeatUserStart set count; their RepeatAwards
                    // rules are resolved at the stage's level.
                    if (info.Repeat == -1 && info.RepeatUserStart)
                    {
                        Dictionary<int, int>  items = rewardRuleInfo.GetRewardDictByRuleList(info.RepeatAwards, (int)info.Level);
                        hashSet.Clear();
                        foreach (var item in items)
                        {
                            if (!GetInfoDict.TryGetValue(item.Key, out var list))
                            {
                                list = new List<(ItemGetType, object)>();
                                GetInfoDict.Add(item.Key, list);  
                            }

                            if (!hashSet.Contains(item.Key))
                            {
                                hashSet.Add(item.Key);
                                // Secret-area stages add one entry per element type for each item,
                                // with Contains comparing by value. Other stages add one entry per
                                // stage id.
                                if (info.Type == StageType.SecretArea)
                                {
                                    var c = (info.PartInfo as StagePartInfoSecretArea).ElementType;
                                    var value = (ItemGetType.StageSecretArea, c);
                                    if(!list.Contains(value))
                                        list.Add(value);
                                }
                                else
                                {
                                    list.Add((ItemGetType.Stage, info.Id));
                                }
                            }
                        }
                    }
                }
                
            }

            // 抽卡
            var gachaTypes = new List<ItemType>();
            // Every item whose type is a skill type or a skill piece type is marked as obtainable
            // from gacha.
            gachaTypes.AddRange(Const.SkillTypes);
            gachaTypes.AddRange(Const.SkillPieceTypes);
            foreach (var info in ConfigManager.Instance.GetParser<ItemInfoParser>().GetAll())
            {
                if (gachaTypes.Contains(info.ItemType))
                {
                    if (!GetInfoDict.TryGetValue(info.ClassId, out var list))
                    {
                        list = new List<(ItemGetType, object)>();
                        GetInfoDict.Add(info.ClassId, list);
                    }

                    list.Add((ItemGetType.Gacha, null));
                }
            }

            // Runs last, so an ignored id is dropped even if several sources added it.
            foreach (var id in IgnoreItemId)
            {
                GetInfoDict.Remove(id);
            }
        }

        public List<(ItemGetType, object)> Get(int itemId)
        {
            // Returns null for an id with no source; callers must handle that.
            GetInfoDict.TryGetValue(itemId, out var list);
            return list;
        }
    }
}
