/*
 * Holds one character's saved state and keeps it consistent as it changes. Properties marked
 * Column map to database columns, while every property also carries a MessagePack key, so Items
 * and Tasks travel over the wire but are stored elsewhere. The inventory lives in two linked maps,
 * Items keyed by item index and ItemIdDict keyed by config id, and AddItem and RemoveItem keep
 * them in step. Skill slots and equipment slots store item indices that GetItem resolves. The
 * constructor subscribes to the object's own item-count and Jingjie events, so Level is recomputed
 * from experience. ClientInit must run after loading to set item back-references and enable
 * Jingjie events.
 */
using Config;
using MessagePack;
using Newtonsoft.Json;
using PetaPoco;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Common
{
    /// <summary>
    ///玩家
    /// </summary>
    [PrimaryKey("Id", AutoIncrement = false)]
    [TableName("Player")]
    [MessagePackObject]
    public class Player : MySerializable, IPoco
    {
        /// <summary>
        /// 角色id
        /// </summary>
        [Column]
        [Key(0)]
        public long Id { get; set; }
        /// <summary>
        /// 职业
        /// </summary>
        [Column]
        [Key(1)]
        public Profession Profession { get { return _Profession; } set { _Profession = value; } }
        Profession _Profession = Profession.Jianxiu;

        /// <summary>
        /// 名字
        /// </summary>
        [Column]
        [Key(2)]
        public string Name { get { return _Name; } set { _Name = value; OnNameUpdate?.Invoke(); } }
        /// <summary>
        /// Assigning through Name raises OnNameUpdate on every set, even when the value is
        /// unchanged, unlike PlayerStatus, which only raises its event on a real change.
        /// </summary>
        string _Name = "";
        public event Action OnNameUpdate;
        /// <summary>
        /// 头像
        /// </summary>
        [Column]
        [Key(3)]
        public string Icon { get { return _Icon; } set { _Icon = value; OnIconUpdate?.Invoke(); } }
        /// <summary>
        /// A new player starts with the default icon from Const; like Name, every assignment raises
        /// OnIconUpdate.
        /// </summary>
        string _Icon = Const.DefPlayerIcon;
        public event Action OnIconUpdate;
        /// <summary>
        /// 等级
        /// </summary>
        [Column]
        [Key(4)]
        public int Level { get { return _Level; } set { _Level = value; OnLevelUpdate?.Invoke(Level); } }
        /// <summary>
        /// Level starts at 1 and its setter raises OnLevelUpdate with the new value. RefreshLevel
        /// only assigns when the computed level differs, so recalculation raises the event only
        /// when the level really moves.
        /// </summary>
        int _Level = 1;
        public event Action<int> OnLevelUpdate;
        /// <summary>
        /// 境界
        /// </summary>
        [Column]
        [Key(5)]
        public Jingjie Jingjie { get { return _Jingjie; } set { _Jingjie = value; if (Inited) { OnJingjieUpdate?.Invoke(value); } } }
        /// <summary>
        /// The Jingjie setter raises OnJingjieUpdate only once ClientInit has set Inited.
        /// Assignments made before that, such as while the object is being filled, do not trigger
        /// the constructor's RefreshLevel handler, which reads items and config.
        /// </summary>
        Jingjie _Jingjie = Jingjie.Duanti;
        public event Action<Jingjie> OnJingjieUpdate;
        /// <summary>
        /// 气血
        /// </summary>
        [Column]
        [Key(6)]
        public int Qi { get { return _Qi; } set { _Qi = value; } }
        int _Qi;
        /// <summary>
        /// 是否有gm权限
        /// </summary>
        [Column]
        [Key(7)]
        public bool Gm { get { return _Gm; } set { _Gm = value; } }
        bool _Gm;
        /// <summary>
        /// 技能栏
        /// </summary>
        [Column]
        [Key(8)]
        public Dictionary<ItemType, Dictionary<int, int>> EquipedSkills { get; set; } = new Dictionary<ItemType, Dictionary<int, int>>();
        /// <summary>
        /// Arguments are the skill kind, the slot, the item index previously in the slot (0 if it
        /// was empty) and the new item index (0 when the slot is cleared).
        /// </summary>
        public event Action<ItemType, int, int, int> OnSkillUpdate;
        /// <summary>
        /// EquipSkill puts item index into slot for the given kind. If that index already sits in
        /// another slot of the same kind, it is taken off there first, so equipping moves the item
        /// rather than copying it. Example: slots {1:5, 2:7}, EquipSkill(kind, 2, 5) fires
        /// (kind,1,5,0), then (kind,2,7,5), leaving {2:5}.
        /// </summary>
        public void EquipSkill(ItemType skillKind, int slot, int index)
        {
            // Only kinds listed in Const.SkillTypes are accepted; anything else is logged and
            // ignored, with no event.
            if (!Const.SkillTypes.Contains(skillKind))
            {
                LogUtils.Error($"不支持该技能类型：{skillKind}");
                return;
            }
            Dictionary<int, int> dict;
            // The inner slot map for a kind is created on first use, so later lookups can assume
            // it exists.
            if (!EquipedSkills.TryGetValue(skillKind, out dict))
            {
                dict = new Dictionary<int, int>();
                EquipedSkills.Add(skillKind, dict);
            }
            foreach (var p in dict)
            {
                if (p.Key != slot && p.Value == index)
                {
                    TakeOffSkill(skillKind, p.Key);
                    // TakeOffSkill removes an entry from the dictionary being enumerated, so the
                    // loop must stop at once instead of advancing the enumerator.
                    break;
                }
            }
            // existIndex stays 0 when the slot was empty, which is what the event reports as the
            // previous index.
            dict.TryGetValue(slot, out var existIndex);
            dict[slot] = index;
            OnSkillUpdate?.Invoke(skillKind, slot, existIndex, index);
        }
        /// <summary>
        /// Returns false, without an event, when the kind or the slot holds nothing. Otherwise it
        /// frees the slot and reports the new index as 0.
        /// </summary>
        public bool TakeOffSkill(ItemType skillKind, int slot)
        {
            Dictionary<int, int> dict;
            if (!EquipedSkills.TryGetValue(skillKind, out dict))
            {
                return false;
            }
            int existsIndex;
            if (!dict.TryGetValue(slot, out existsIndex))
            {
                return false;
            }
            dict.Remove(slot);
            OnSkillUpdate?.Invoke(skillKind, slot, existsIndex, 0);
            return true;
        }
        /// <summary>
        /// Each stored slot value is an item index into Items, resolved through GetItem. Values of
        /// 0 or less mean an empty slot and are skipped. An unknown kind yields an empty list.
        /// </summary>
        public List<ItemData> GetSkillItems(ItemType skillKind)
        {
            List<ItemData> items = new List<ItemData>();
            if (!EquipedSkills.ContainsKey(skillKind))
            {
                return items;
            }
            foreach (var p in EquipedSkills[skillKind])
            {
                if (p.Value > 0)
                {
                    items.Add(GetItem(p.Value));
                }
            }
            return items;
        }
        /// <summary>
        /// Same as the single-kind overload, but over every kind. The order follows dictionary
        /// enumeration, not slot numbers.
        /// </summary>
        public List<ItemData> GetSkillItems()
        {
            List<ItemData> items = new List<ItemData>();
            foreach (var p in EquipedSkills)
            {
                foreach (var p2 in p.Value)
                {
                    if (p2.Value > 0)
                    {
                        items.Add(GetItem(p2.Value));
                    }
                }
            }
            return items;
        }
        /// <summary>
        /// skillId is an item config id, not a slot or an item index. The first owned instance
        /// found by GetItemById supplies the skill parameters, and null is returned when the player
        /// owns none.
        /// </summary>
        public ItemParamSkill GetPlayerSkillData(int skillId)
        {
            var item = GetItemById(skillId);
            if (item == null)
            {
                return null;
            }
            return item.GetParam<ItemParamSkill>();
        }
        /// <summary>
        /// Returns the item index in the slot, or 0 when either the kind or the slot has no entry.
        /// </summary>
        public int GetSkill(ItemType skillKind, int slot)
        {
            Dictionary<int, int> dict;
            if (!EquipedSkills.TryGetValue(skillKind, out dict))
            {
                return 0;
            }
            dict.TryGetValue(slot, out var index);
            return index;
        }
        /// <summary>
        /// OnEquipUpdate carries the position and the new item index, which is 0 after
        /// TakeoffEquip. Unlike OnSkillUpdate, it does not report the previous index.
        /// </summary>
        public event Action<EquipPos, int> OnEquipUpdate;
        public event Action<int> OnEquipRefine;
        /// <summary>
        /// Only forwards the index to OnEquipRefine listeners; no state in Player changes here.
        /// </summary>
        public void FireEquipRefine(int index)
        {
            OnEquipRefine?.Invoke(index);
        }
        /// <summary>
        /// Overwrites whatever index was at pos and raises OnEquipUpdate with the new one.
        /// </summary>
        public void WearEquip(EquipPos pos, int itemIndex)
        {
            Equips.TryGetValue(pos, out var existId);
            Equips[pos] = itemIndex;
            OnEquipUpdate?.Invoke(pos, itemIndex);
        }
        /// <summary>
        /// Returns false, with no event, when nothing is worn at pos.
        /// </summary>
        public bool TakeoffEquip(EquipPos pos)
        {
            int existId;
            if (!Equips.TryGetValue(pos, out existId))
            {
                return false;
            }
            Equips.Remove(pos);
            OnEquipUpdate?.Invoke(pos, 0);
            return true;
        }
        /// <summary>
        /// Resolves each worn index through GetItem. It feeds CalcBattleProps along with the skill
        /// items.
        /// </summary>
        public List<ItemData> GetEquipItems()
        {
            List<ItemData> items = new List<ItemData>();
            foreach (var p in Equips)
            {
                if (p.Value > 0)
                {
                    items.Add(GetItem(p.Value));
                }
            }
            return items;
        }
        /// <summary>
        /// 装备
        /// </summary>
        [Column]
        [Key(9)]
        public Dictionary<EquipPos, int> Equips { get; set; } = new Dictionary<EquipPos, int>();

        /// <summary>
        /// 道具
        /// </summary>
        [Ignore]
        [Key(11)]
        public Dictionary<int, ItemData> Items { get; set; } = new Dictionary<int, ItemData>();

        /// <summary>
        /// Items (index to item) and ItemIdDict (config id to the indices holding that id) are both
        /// marked Ignore, so they are not database columns, yet both are serialized under their
        /// MessagePack keys. An id stays in ItemIdDict only while at least one index lists it.
        /// </summary>
        [Ignore]
        [Key(12)]
        public Dictionary<int, List<int>> ItemIdDict { get; set; } = new Dictionary<int, List<int>>();
        /// <summary>
        /// 道具下标
        /// </summary>
        [Column]
        [Key(10)]
        public int ItemIndex { get { return _ItemIndex; } set { _ItemIndex = value; } }
        /// <summary>
        /// Holds the last allocated item index, persisted so that allocation continues across
        /// loads.
        /// </summary>
        int _ItemIndex;
        /// <summary>
        /// Pre-increments before returning: with ItemIndex 0 the first call returns 1 and stores 1.
        /// Index 0 is therefore never handed out, which matches GetItem treating 0 or less as "no
        /// item" and slots using 0 as empty.
        /// </summary>
        public int NewItemIndex()
        {
            var index = ItemIndex + 1;
            this.ItemIndex = index;
            return index;
        }
        /// <summary>
        /// Sets the new count and reports the old and new counts through OnItemCountUpdate. It
        /// never deletes the item when the count reaches 0; RemoveItem does that afterwards.
        /// </summary>
        private void ItemUpdateCount(ItemData item, int count, AwardSourceData sourceData, bool agio = false)
        {
            var preCount = item.Count;
            item.Count = count;
            if (OnItemCountUpdate != null)
            {
                OnItemCountUpdate(item.ItemIndex, item.Id, preCount, count, sourceData);
            }
        }
        /// <summary>
        /// The constructor subscribes Player_OnItemCountUpdate, so every count change, including
        /// creation with preCount 0, can refresh Level.
        /// </summary>
        public event ItemUpdateDel OnItemCountUpdate;
        public delegate void ItemUpdateDel(int index, int id, int preCount, int count, AwardSourceData sourceData);

        /// <summary>
        /// The caller supplies the index; this method does not call NewItemIndex. Dictionary.Add in
        /// the overload below throws if Items already holds that index.
        /// </summary>
        private ItemData AddItem(int index, int id, int count, Dictionary<string, ItemParam> paramDict, AwardSourceData sourceData)
        {
            var item = new ItemData();
            item.PlayerId = this.Id;
            item.ItemIndex = index;
            item.Count = count;
            item.Id = id;
            item.ParamDict = paramDict;
            AddItem(item, sourceData);
            return item;
        }
        /// <summary>
        /// Registers the item in both Items and ItemIdDict and sets its Player back-reference. It
        /// then reports the creation as a count change from 0, so listeners treat new items and
        /// top-ups alike.
        /// </summary>
        private void AddItem(ItemData item, AwardSourceData sourceData)
        {
            Items.Add(item.ItemIndex, item);
            item.Player = this;
            List<int> indexs;
            if (!ItemIdDict.TryGetValue(item.Id, out indexs))
            {
                indexs = new List<int>();
                ItemIdDict.Add(item.Id, indexs);
            }
            indexs.Add(item.ItemIndex);
            if (OnItemCountUpdate != null)
            {
                OnItemCountUpdate(item.ItemIndex, item.Id, 0, item.Count, sourceData);
            }
        }
        /// <summary>
        /// Each listed index is removed with a count of 1. Listing the same index twice makes
        /// Dictionary.Add throw.
        /// </summary>
        public bool RemoveItemByIndex(List<int> items, AwardSourceData sourceData)
        {
            if (items == null)
            {
                return false;
            }
            Dictionary<int, int> d = new Dictionary<int, int>();
            foreach (var i in items)
            {
                d.Add(i, 1);
            }
            return RemoveItemByIndex(d, sourceData);
        }
        /// <summary>
        /// Every entry is checked through HasItemsByIndex before any is removed. A shortfall
        /// anywhere therefore leaves the inventory untouched: for {3:2, 8:1} with index 3 holding
        /// 1, the result is false and nothing changes.
        /// </summary>
        public bool RemoveItemByIndex(Dictionary<int, int> items, AwardSourceData sourceData)
        {
            if (items == null)
            {
                return false;
            }
            if (!HasItemsByIndex(items))
            {
                return false;
            }
            foreach (var p in items)
            {
                if (!RemoveItemByIndex(p.Key, p.Value, sourceData))
                {
                    LogUtils.Error($"RemoveItem Error, id :{p.Key}, amount:{p.Value}");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Logs and returns false when the index is unknown or 0 or less, since GetItem returns
        /// null for those.
        /// </summary>
        public bool RemoveItemByIndex(int index, int count, AwardSourceData sourceData)
        {
            var item = GetItem(index);
            if (item == null)
            {
                LogUtils.Error("RemoveItem index not exist:" + index);
                return false;
            }
            return RemoveItem(item, count, sourceData);
        }
        /// <summary>
        /// Fails without change when the item holds fewer than count. The count is updated, and the
        /// event fired, before any deletion. Example: count 5, remove 5 reports 5→0, then the item
        /// leaves both maps unless it carries an ItemParamAutoIncrease parameter, in which case it
        /// stays at 0.
        /// </summary>
        private bool RemoveItem(ItemData item, int count, AwardSourceData sourceData)
        {
            if (item == null)
            {
                return false;
            }
            if (item.Count < count)
            {
                return false;
            }
            ItemUpdateCount(item, item.Count - count, sourceData);
            if (item.Count == 0 && item.GetParam<ItemParamAutoIncrease>() == null)
            {
                Items.Remove(item.ItemIndex);
                // The index is dropped from its id's list, and an emptied list is removed so that
                // ItemIdDict keeps only ids that still have instances.
                List<int> inedxs = ItemIdDict[item.Id];
                inedxs.Remove(item.ItemIndex);
                if (inedxs.Count == 0)
                {
                    ItemIdDict.Remove(item.Id);
                }
            }
            return true;
        }
        public Dictionary<int, List<int>> FindItemsByType(ItemType type)
        {
            var types = new List<ItemType>();
            types.Add(type);
            return FindItemsByType(types);
        }
        /// <summary>
        /// Walks ItemIdDict and looks up each id's config. Unknown ids are logged and skipped, ids
        /// whose total amount is 0 (for example auto-increase items at 0) are skipped, and so are
        /// ids of other types. The returned lists are the same List objects held in ItemIdDict.
        /// </summary>
        public Dictionary<int, List<int>> FindItemsByType(List<ItemType> types)
        {
            var dict = new Dictionary<int, List<int>>();
            foreach (var p in ItemIdDict)
            {
                var conf = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(p.Key);
                if (conf == null)
                {
                    LogUtils.Error($"item not exist, classId:{p.Key}");
                    continue;
                }
                if (GetItemAmount(p.Key) == 0)
                {
                    continue;
                }
                if (!types.Contains(conf.ItemType))
                {
                    continue;
                }
                dict.Add(p.Key, p.Value);
            }
            return dict;
        }
        public List<ItemData> FindItemDatasByType(ItemType type)
        {
            var types = new List<ItemType>();
            types.Add(type);
            return FindItemDatasByType(types);
        }
        /// <summary>
        /// Unlike FindItemsByType, this walks Items directly, so it also returns instances whose
        /// count is 0.
        /// </summary>
        public List<ItemData> FindItemDatasByType(List<ItemType> types)
        {
            var items = new List<ItemData>();
            var itemInfoParser = ConfigManager.Instance.GetParser<ItemInfoParser>();
            foreach (var p in Items)
            {
                if (!types.Contains(itemInfoParser.Get(p.Value.Id).ItemType))
                {
                    continue;
                }
                items.Add(p.Value);
            }
            return items;
        }
        /// <summary>
        /// Returns the internal index list itself, or null when the id is not owned; callers that
        /// change it change ItemIdDict.
        /// </summary>
        public List<int> FindItemsById(int itemId)
        {
            ItemIdDict.TryGetValue(itemId, out var indexs);
            return indexs;
        }
        /// <summary>
        /// Returns an empty list rather than null when the id is not owned, and one ItemData per
        /// index in list order.
        /// </summary>
        public List<ItemData> FindItemDatasById(int itemId)
        {
            var indexs = FindItemsById(itemId);
            if (indexs == null)
            {
                return new List<ItemData>();
            }
            List<ItemData> ll = new List<ItemData>(indexs.Count);
            foreach (var index in indexs)
            {
                ll.Add(GetItem(index));
            }
            return ll;
        }
        /// <summary>
        /// Sums Count over every instance of the config id; 0 when none is owned.
        /// </summary>
        public int GetItemAmount(int itemId)
        {
            var indexs = FindItemsById(itemId);
            if (indexs == null)
            {
                return 0;
            }
            var count = 0;
            foreach (var index in indexs)
            {
                count += GetItem(index).Count;
            }
            return count;
        }
        /// <summary>
        /// Keys are config ids and values are required totals. An empty map returns true.
        /// </summary>
        public bool HasItems(Dictionary<int, int> items)
        {
            foreach (var p in items)
            {
                if (GetItemAmount(p.Key) < p.Value)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Keys are item indices and values are required counts of that one instance; a missing
        /// index fails the check.
        /// </summary>
        public bool HasItemsByIndex(Dictionary<int, int> items)
        {
            foreach (var p in items)
            {
                var item = GetItem(p.Key);
                if (item == null || item.Count < p.Value)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Only checks that each index exists, whatever its count, including 0.
        /// </summary>
        public bool HasItemsByIndex(List<int> items)
        {
            foreach (var index in items)
            {
                if (!HasItemByIndex(index))
                {
                    return false;
                }
            }
            return true;
        }
        public bool HasItem(int itemId, int count = 1)
        {
            return GetItemAmount(itemId) >= count;
        }
        public bool HasItemByIndex(int index)
        {
            return Items.ContainsKey(index);
        }
        /// <summary>
        /// Indices of 0 or less return null without a lookup, so the empty-slot value 0 never
        /// resolves to an item.
        /// </summary>
        public ItemData GetItem(int index)
        {
            if (index <= 0)
            {
                return null;
            }
            Items.TryGetValue(index, out var item);
            return item;
        }
        /// <summary>
        /// Returns the instance at the head of the id's index list, i.e. the earliest added one
        /// still present.
        /// </summary>
        public ItemData GetItemById(int itemId)
        {
            var indexs = FindItemsById(itemId);
            if (indexs == null || indexs.Count == 0)
            {
                return null;
            }
            return GetItem(indexs[0]);
        }
        /// <summary>
        /// 存档
        /// </summary>
        [Column]
        [Key(13)]
        public Dictionary<int, PlayerWorldMapData> WorldMaps { get; set; } = new Dictionary<int, PlayerWorldMapData>();
        public event Action<PlayerWorldMapData> OnAddWorldMapData;
        /// <summary>
        /// Does nothing if the map index is already active; otherwise it adds fresh data through
        /// AddWorldMapData, which raises OnAddWorldMapData.
        /// </summary>
        public void ActiveWorldMap(int index)
        {
            if (WorldMaps.ContainsKey(index))
            {
                return;
            }
            PlayerWorldMapData data = new PlayerWorldMapData()
            {
                Index = index,
            };
            AddWorldMapData(data);
        }
        /// <summary>
        /// A duplicate map index is logged and ignored, with no event.
        /// </summary>
        public void AddWorldMapData(PlayerWorldMapData data)
        {
            if (WorldMaps.ContainsKey(data.Index))
            {
                LogUtils.Error($"AddWorldMapData duplicate, playerId:{Id} mapIndex:{data.Index}");
                return;
            }
            WorldMaps.Add(data.Index, data);
            OnAddWorldMapData?.Invoke(data);
        }
        /// <summary>
        /// Each stageStateDict entry overwrites that entity's state. In entryActiveDict, true adds
        /// the entry to ActiveEntryList if absent and false removes it. Passing null for either
        /// dictionary skips that part.
        /// </summary>
        public void UpdateWorldMapData(int index, Dictionary<int, int> stageStateDict, Dictionary<int, bool> entryActiveDict)
        {
            WorldMaps.TryGetValue(index, out var data);
            if (stageStateDict != null)
            {
                foreach (var p in stageStateDict)
                {
                    data.EntityStateDict[p.Key] = p.Value;
                }
            }
            if (entryActiveDict != null)
            {
                foreach (var p in entryActiveDict)
                {
                    if (p.Value)
                    {
                        if (!data.ActiveEntryList.Contains(p.Key))
                        {
                            data.ActiveEntryList.Add(p.Key);
                        }
                    }
                    else
                    {
                        data.ActiveEntryList.Remove(p.Key);
                    }
                }
            }
        }
        /// <summary>
        /// Adds every position in posSet to the map's unlocked set; positions already there stay as
        /// they are.
        /// </summary>
        public void AddWorldMapUnlockPos(int mapIndex, HashSet<Pos2d> posSet)
        {
            WorldMaps.TryGetValue(mapIndex, out var data);
            foreach (var p in posSet)
            {
                data.UnlockPosSet.Add(p);
            }
        }
        /// <summary>
        /// Removes every position in posSet from the map's unlocked set; positions not present are
        /// ignored.
        /// </summary>
        public void RemoveWorldMapUnlockPos(int mapIndex, HashSet<Pos2d> posSet)
        {
            WorldMaps.TryGetValue(mapIndex, out var data);
            foreach (var p in posSet)
            {
                data.UnlockPosSet.Remove(p);
            }
        }
        /// <summary>
        /// A map counts as active exactly when WorldMaps has data for it.
        /// </summary>
        public bool IsWorldMapActive(int index)
        {
            return WorldMaps.ContainsKey(index);
        }
        public PlayerWorldMapData GetWorldMapData(int index)
        {
            WorldMaps.TryGetValue(index, out var data);
            return data;
        }
        [Column]
        [Key(14)]
        public Dictionary<int, HashSet<int>> GotWorldMapProgressReward { get; set; } = new Dictionary<int, HashSet<int>>();

        /// <summary>
        /// Returns true only when the map has a claimed set and that set contains the progress
        /// value.
        /// </summary>
        public bool IsWorldMapProgressRewardGot(int index, int progress)
        {
            GotWorldMapProgressReward.TryGetValue(index, out var set);
            if (set == null || !set.Contains(progress))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Needs a map config, computed progress of at least the requested value, and no earlier
        /// claim. Example: computed progress 60 allows a request for 50 if it is unclaimed, but
        /// rejects 80.
        /// </summary>
        public bool CanGetProgressReward(int index, int progress)
        {
            var conf = ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(index);
            if (conf == null)
            {
                return false;
            }
            var data = GetWorldMapData(index);
            var wprogress = Formula.CalcWorldMapProgress(data);
            if (wprogress < progress)
            {
                return false;
            }
            if (IsWorldMapProgressRewardGot(index, progress))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Creates the map's set on first use. Marking the same progress twice has no further
        /// effect.
        /// </summary>
        public void SetMapWorldProgressRewardGot(int index, int progress)
        {
            HashSet<int> set;
            if (!GotWorldMapProgressReward.TryGetValue(index, out set))
            {
                set = new HashSet<int>();
                GotWorldMapProgressReward.Add(index, set);
            }
            if (set.Contains(progress))
            {
                return;
            }
            set.Add(progress);
        }
        [Column]
        [Key(15)]
        public Dictionary<int, int> WorldMapScoreRecord { get; set; } = new Dictionary<int, int>();
        /// <summary>
        /// Returns 0 when the map has no recorded score.
        /// </summary>
        public int GetWorldMapScoreRecord(int mapIndex)
        {
            WorldMapScoreRecord.TryGetValue(mapIndex, out var score);
            return score;
        }
        /// <summary>
        /// Stores the score unconditionally, replacing any earlier record whether higher or lower.
        /// </summary>
        public void SetWorldMapScoreRecord(int mapIndex, int score)
        {
            WorldMapScoreRecord[mapIndex] = score;
        }
        /// <summary>
        /// 宗门贡献
        /// </summary>
        [Column]
        [Key(16)]
        public long CorporationId { get { return _CorporationId; } set { _CorporationId = value; } }
        long _CorporationId;
        [Column]
        [Key(17)]
        public Dictionary<int, int> RewardPercentAtTimes { get; set; } = new Dictionary<int, int>();
        [Column]
        [Key(18)]
        public Dictionary<int, Dictionary<Quality, int>> RewardQualityAtTimes { get; set; } = new Dictionary<int, Dictionary<Quality, int>>();
        [Column]
        [Key(19)]
        public Dictionary<int, List<int>> RewardAtTimes { get; set; } = new Dictionary<int, List<int>>();
        /// <summary>
        /// The setters below store the given value or reference as is, replacing any earlier entry
        /// for the key.
        /// </summary>
        public void SetRewardPercentAtTimes(int ruleId, int times)
        {
            RewardPercentAtTimes[ruleId] = times;
        }
        /// <summary>
        /// Returns 0 when the rule has no entry; the two getters below return null instead.
        /// </summary>
        public int GetRewardPercentAtTimes(int ruleId)
        {
            RewardPercentAtTimes.TryGetValue(ruleId, out var times);
            return times;
        }
        public void SetRewardQualityAtTimes(int idx, Dictionary<Quality, int> dict)
        {
            RewardQualityAtTimes[idx] = dict;
        }
        public Dictionary<Quality, int> GetRewardQualityAtTimes(int ruleId)
        {
            RewardQualityAtTimes.TryGetValue(ruleId, out var dict);
            return dict;
        }
        public void SetRewardAtTimes(int idx, List<int> list)
        {
            RewardAtTimes[idx] = list;
        }
        public List<int> GetRewardAtTimes(int ruleId)
        {
            RewardAtTimes.TryGetValue(ruleId, out var percent);
            return percent;
        }
        [Column]
        [Key(20)]
        public Dictionary<int, int> StageCount { get; set; } = new Dictionary<int, int>();
        /// <summary>
        /// Returns 0 for a stage never set.
        /// </summary>
        public int GetStageCount(int stage)
        {
            StageCount.TryGetValue(stage, out var count);
            return count;
        }
        /// <summary>
        /// Every call raises OnStageCountUpdate, even when the count is unchanged.
        /// </summary>
        public void SetStageCount(int stage, int count)
        {
            StageCount[stage] = count;
            OnStageCountUpdate?.Invoke(stage, count);
        }
        public event Action<int, int> OnStageCountUpdate;
        /// <summary>
        /// 魔界层数
        /// </summary>
        [Column]
        [Key(21)]
        public int DemonBattlefieldLayer { get { return _DemonBattlefieldLayer; } set { _DemonBattlefieldLayer = value; } }
        int _DemonBattlefieldLayer;
        /// <summary>
        /// 挂机状态
        /// </summary>
        [Column]
        [Key(22)]
        public PlayerStatus PlayerStatus { get { return _PlayerStatus; } set { if (_PlayerStatus != value) { var oldV = _PlayerStatus; _PlayerStatus = value; OnPlayerStatusUpdate?.Invoke(oldV, value); } } }
        /// <summary>
        /// The setter raises OnPlayerStatusUpdate(old, new) only when the value actually changes;
        /// StartTravel and EndTravel rely on this transition.
        /// </summary>
        PlayerStatus _PlayerStatus;
        public event Action<PlayerStatus, PlayerStatus> OnPlayerStatusUpdate;
        /// <summary>
        /// 挂机数据
        /// </summary>
        [Column]
        [Key(23)]
        public PlayerHangUpData HangUpData { get; set; } = new PlayerHangUpData();
        /// <summary>
        /// Adds to the accumulated home hang-up seconds; nothing here resets or caps the total.
        /// </summary>
        public void AddHomeHangUpReward(float second)
        {
            HangUpData.HomeTotalSeconds += second;
        }
        /// <summary>
        /// Adds the time elapsed since HangUpStartTime, then moves the start to now so a later
        /// settle does not count the same span twice. Example: start at T, settle at T+30 adds 30
        /// and sets the start to T+30. Ignored unless the type is Home.
        /// </summary>
        public void SettleHomeHangUpData()
        {
            if (HangUpData.HangUpType != HangUpType.Home)
            {
                return;
            }
            var t = TimeManager.Instance.CalcTimeElapsed(HangUpData.HangUpStartTime);
            AddHomeHangUpReward(t);
            HangUpData.HangUpStartTime = TimeManager.Instance.GetTime();
        }
        /// <summary>
        /// Each settle appends a new PlayerTravelData holding the current map and the elapsed
        /// seconds, then moves the start to now. Ignored unless the type is Travel.
        /// </summary>
        public void SettleTravelHangUpData()
        {
            if (HangUpData.HangUpType != HangUpType.Travel)
            {
                return;
            }
            var add = new PlayerTravelData();
            add.MapIndex = HangUpData.HangUpMapIndex;
            add.HangUpTotalSeconds = TimeManager.Instance.CalcTimeElapsed(HangUpData.HangUpStartTime);
            HangUpData.TravelData.Add(add);
            HangUpData.HangUpStartTime = TimeManager.Instance.GetTime();
        }
        /// <summary>
        /// Dispatches on the current type. Neither settle method changes the type, so at most one
        /// branch runs.
        /// </summary>
        public void SettleHangUpData()
        {
            if (HangUpData.HangUpType == HangUpType.Home)
            {
                SettleHomeHangUpData();
            }
            if (HangUpData.HangUpType == HangUpType.Travel)
            {
                SettleTravelHangUpData();
            }
        }
        /// <summary>
        /// Does nothing when already travelling. Otherwise it slows the Jingli item's auto-increase
        /// by the per-hour travel cost, passed as a negative speed.
        /// </summary>
        public void StartTravel(int mapIndex)
        {
            if (this.PlayerStatus == PlayerStatus.Travel)
            {
                return;
            }
            GetItemById(Const.JingliId).UpdateAutoIncreaseSpeed(-Formula.PlayerTravelCostJingliPerHour);
            // The map is set before the status, whose event shows the travel's map; the home
            // settle does not read it.
            HangUpData.HangUpMapIndex = mapIndex;
            PlayerStatus = PlayerStatus.Travel;
            // The status switches next, and the current hang-up is then settled under its old
            // type before the type is overwritten. Swapping these steps would credit the elapsed
            // time to the wrong mode.
            SettleHangUpData();
            // With the old segment settled, travel time is counted from now.
            HangUpData.HangUpType = HangUpType.Travel;
            HangUpData.HangUpStartTime = TimeManager.Instance.GetTime();
        }
        /// <summary>
        /// Reverses StartTravel: status becomes Home, the open travel segment is settled, which
        /// also resets the start time, and the type returns to Home. Jingli's auto-increase speed
        /// is then set from the HangUpJingliAddSpeed property computed by CalcProps.
        /// </summary>
        public void EndTravel()
        {
            if (PlayerStatus != PlayerStatus.Travel)
            {
                return;
            }
            PlayerStatus = PlayerStatus.Home;
            SettleTravelHangUpData();
            HangUpData.HangUpType = HangUpType.Home;
            var item = GetItemById(Const.JingliId);
            var speed = (int)BattleFormula.GetProp(CalcProps(), PropType.HangUpJingliAddSpeed);
            item.UpdateAutoIncreaseSpeed(speed);
        }
        /// <summary>
        /// Clears all accumulated rewards and time and restarts the clock, but leaves HangUpType
        /// and the map index as they are.
        /// </summary>
        public void ClearHangUpData()
        {
            HangUpData.HomeReward.Clear();
            HangUpData.HomeTotalSeconds = 0;
            HangUpData.TravelData.Clear();
            HangUpData.HangUpStartTime = TimeManager.Instance.GetTime();
        }
        public void SetHangUpDataDirty()
        {

        }
        /// <summary>
        /// 任务
        /// </summary>
        [Ignore]
        [Key(24)]
        public List<TaskData> Tasks { get; set; } = new List<TaskData>();
        public event Action<TaskData> OnTaskAdd;
        public event Action<TaskData> OnTaskRemove;
        /// <summary>
        /// Gives the task an id one above the highest existing one, overwriting any id it had:
        /// tasks 1 and 4 give 5, and an empty list gives 1.
        /// </summary>
        public void AddTask(TaskData task)
        {
            var maxId = 0;
            foreach (var t in Tasks)
            {
                if (t.TaskId > maxId)
                {
                    maxId = t.TaskId;
                }
            }
            task.TaskId = maxId + 1;
            Tasks.Add(task);
            OnTaskAdd?.Invoke(task);
        }
        /// <summary>
        /// OnTaskRemove fires even when the task was not in the list.
        /// </summary>
        public void RemoveTask(TaskData task)
        {
            Tasks.Remove(task);
            OnTaskRemove?.Invoke(task);
        }
        /// <summary>
        /// 成就奖励
        /// </summary>
        [Column]
        [Key(25)]
        public HashSet<int> AchievementRewards { get; set; } = new HashSet<int>();
        public event Action<int> OnRecordAchievementReward;
        /// <summary>
        /// The set ignores duplicates, but OnRecordAchievementReward fires on every call.
        /// </summary>
        public void RecordAchievementReward(int id)
        {
            AchievementRewards.Add(id);
            OnRecordAchievementReward?.Invoke(id);
        }
        /// <summary>
        /// 镇邪树次数
        /// </summary>
        [Column]
        [Key(26)]
        public int GetFruitTreeRewardCount { get { return _GetFruitTreeRewardCount; } set { _GetFruitTreeRewardCount = value; } }
        int _GetFruitTreeRewardCount;
        /// <summary>
        /// 随机奖励位（slot：(itemId,itemCount)）
        /// </summary>
        [Column]
        [Key(27)]
        public Dictionary<int, (int itemId, int count)> HomeRandomRewards { get; set; } = new Dictionary<int, (int itemId, int count)>();
        /// <summary>
        /// Replaces whatever reward was in the slot.
        /// </summary>
        public void AddHomeRandomReward(int slot, int itemId, int count)
        {
            HomeRandomRewards[slot] = (itemId, count);
        }
        /// <summary>
        /// Returns true only when the slot held a reward.
        /// </summary>
        public bool RemoveHomeRandomReward(int slot)
        {
            if (HomeRandomRewards.Remove(slot))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        ///刷新时间戳
        /// </summary>
        [Column]
        [Key(28)]
        public long LastHomeRandomRewardRefreshTime { get { return _LastHomeRandomRewardRefreshTime; } set { _LastHomeRandomRewardRefreshTime = value; } }
        long _LastHomeRandomRewardRefreshTime;
        #region 其它
        /// <summary>
        /// 快速挂机
        /// </summary>
        [Column]
        [Key(29)]
        public PlayerFastHangUpData FastHangUpData { get; set; } = new PlayerFastHangUpData();
        public void SetFastHangUpDataDirty()
        {

        }
        /// <summary>
        /// Built on FindItemsByType, so furniture ids with a total of 0 are left out. CalcProps
        /// uses this list.
        /// </summary>
        public List<ItemData> GetFurnitureItems()
        {
            var items = new List<ItemData>();
            var d = FindItemsByType(ItemType.Furniture);
            foreach (var p in d)
            {
                foreach (var index in p.Value)
                {
                    items.Add(GetItem(index));
                }
            }
            return items;
        }
        /// <summary>
        /// 玩家固定奖励领取次数
        /// </summary>
        [Column]
        [Key(30)]
        public Dictionary<int, int> GotFixedRewardTimes { get; set; } = new Dictionary<int, int>();
        /// <summary>
        /// The first grant sets the count to 1 and later grants add 1.
        /// </summary>
        public void AddFixedRewardTime(int id)
        {
            if (!GotFixedRewardTimes.ContainsKey(id))
            {
                GotFixedRewardTimes[id] = 1;
            }
            else
            {
                GotFixedRewardTimes[id]++;
            }
        }
        /// <summary>
        /// Unknown reward ids are refused. Otherwise the check is times &lt; CanGetTimes: with a
        /// limit of 3, two grants still allow one more, and three do not.
        /// </summary>
        public bool CanGetFixedReward(int id)
        {
            var existsConf = ConfigManager.Instance.GetParser<FixedRewardInfoParser>().Get(id);
            if (existsConf == null)
            {
                return false;
            }
            GotFixedRewardTimes.TryGetValue(id, out var times);
            return times < existsConf.CanGetTimes;
        }
        /// <summary>
        /// 上次在线时间
        /// </summary>
        [Column]
        [Key(31)]
        public long LastOnlineTime { get { return _LastOnlineTime; } set { _LastOnlineTime = value; } }
        long _LastOnlineTime;
        #endregion
        /// <summary>
        /// Self-subscriptions keep Level tied to the experience item and to Jingjie without callers
        /// refreshing it themselves.
        /// </summary>
        public Player()
        {
            OnItemCountUpdate += Player_OnItemCountUpdate;
            OnJingjieUpdate += Player_OnJingjieUpdate;
        }
        private void Player_OnJingjieUpdate(Jingjie obj)
        {
            RefreshLevel();
        }
        /// <summary>
        /// Only changes to the experience item affect the level; all other items are ignored.
        /// </summary>
        private void Player_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
        {
            if (id != Const.PlayerExpItemId)
            {
                return;
            }
            RefreshLevel();
        }
        /// <summary>
        /// Converts the total experience to a level starting from 1, then caps it at the current
        /// Jingjie's LevelLimit. Example: experience worth level 45 with a limit of 40 gives 40.
        /// Level is assigned only on a change, so OnLevelUpdate is not raised needlessly.
        /// </summary>
        private void RefreshLevel()
        {
            var exp = GetItemAmount(Const.PlayerExpItemId);
            var level = ConfigManager.Instance.GetParser<LevelExpParser>().CalcLevelByExp(1, exp);
            var jie = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(Jingjie);
            level = Math.Min(level, jie.LevelLimit);
            if (level != Level)
            {
                Level = level;
            }
        }
        /// <summary>
        /// Non-battle properties come from profession, level, Jingjie and owned furniture;
        /// EndTravel reads the hang-up speed from these.
        /// </summary>
        public Dictionary<PropType, int> CalcProps()
        {
            return Formula.CalcCharacterAllProps(Profession, Level, Jingjie, GetFurnitureItems());
        }
        /// <summary>
        /// Battle properties use worn equipment and equipped skill items instead of furniture.
        /// </summary>
        public Dictionary<PropType, int> CalcBattleProps()
        {
            return BattleFormula.CalcCharacterAllBattleProps(Profession, Level, Jingjie, GetEquipItems(), GetSkillItems());
        }
        /// <summary>
        /// Because of Conditional("SERVER"), calls to this method are removed from builds that do
        /// not define SERVER.
        /// </summary>
        [Conditional("SERVER")]
        public void PropertyDirty(string key, object value)
        {

        }
        /// <summary>
        /// Returns the fixed op code this type reports for MySerializable.
        /// </summary>
        public override ushort GetOpCode()
        {
            return 11402;
        }
        bool Inited = false;
        /// <summary>
        /// Sets each loaded item's Player back-reference, as AddItem does for new items, then sets
        /// Inited so Jingjie changes start raising events.
        /// </summary>
        public void ClientInit()
        {
            foreach (var p in Items)
            {
                p.Value.Player = this;
            }
            Inited = true;
        }
        /// <summary>
        /// 领取道具
        /// </summary>
        public void Award(List<AwardData> dataList, AwardSourceData sourceData)
        {
            // With Agiotage 0 the award's own id, amount and parameters are used; otherwise
            // AgiotageId is granted with Agiotage as the amount and no parameters. An existing
            // item at data.Index gains the amount, e.g. 3 plus 2 reports 3→5. Otherwise a new item
            // is created at that index.
            foreach (var data in dataList)
            {
                int id = 0, amount = 0;
                Dictionary<string, ItemParam> pd = null;
                if (data.Agiotage == 0)
                {
                    id = data.Id;
                    amount = data.Amount;
                    pd = data.ParamDict;
                }
                else
                {
                    id = data.AgiotageId;
                    amount = data.Agiotage;
                }
                var item = GetItem(data.Index);
                if (item == null)
                {
                    AddItem(data.Index, id, amount, pd, sourceData);
                }
                else
                {
                    ItemUpdateCount(item, item.Count + amount, sourceData);
                }
            }
        }
    }
}
