/*
 * Builds a serializable snapshot of a player for a map node. It stores equip and skill slots as
 * item indices and carries the referenced ItemData separately in Items, keyed by index. The
 * constructor copies the Player's slot dictionaries, then fills Items from the equipped indices
 * and from every item of the three skill types. Lookups and prop calculations resolve indices back
 * through GetItem, which returns null for an index not in Items.
 */
using MessagePack;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common
{
    [MessagePackObject(false)]
    public class MapPlayerInfo : MySerializable
    {
        [Key(0)] public int NodeId;
        [Key(1)] public int Handle;
        [Key(2)] public long Id;
        [Key(3)] public Profession Profession;
        [Key(4)] public string Name;
        [Key(5)] public string Icon;
        [Key(6)] public int Level;
        [Key(7)] public Jingjie Jingjie;
        [Key(8)] public bool Gm;
        /// <summary>
        /// Maps each equip slot to an item index; a value of zero or less marks an empty slot.
        /// </summary>
        [Key(9)] public Dictionary<EquipPos, int> Equips = new Dictionary<EquipPos, int>();
        [Key(10)] public Dictionary<ItemType, Dictionary<int, int>> EquipedSkills;
        [Key(11)] public Dictionary<int, ItemData> Items = new Dictionary<int, ItemData>();
        
        public MapPlayerInfo()
        {
        }

        public MapPlayerInfo(Common.Player Player, int nodeId, int handle)
        {
            Handle = handle;
            NodeId = nodeId;
            Id = Player.Id;
            Profession = Player.Profession;
            Name = Player.Name;
            Icon = Player.Icon;
            Level = Player.Level;
            Jingjie = Player.Jingjie;
            Gm = Player.Gm;
            // The slot dictionaries are copied, so later changes to the Player's slot tables don't
            // alter this snapshot.
            Equips = new Dictionary<EquipPos, int>(Player.Equips);
            
            EquipedSkills = new Dictionary<ItemType, Dictionary<int, int>>(Player.EquipedSkills.Count);
            foreach (var dict in Player.EquipedSkills)
            {
                EquipedSkills.Add(dict.Key, new Dictionary<int, int>(dict.Value));
            }
            
            foreach (var equip in Equips)
            {
                if (equip.Value <= 0)
                {
                    continue;
                }
                // Dictionary.Add throws on a repeated index, so two slots holding the same index,
                // or a skill item sharing an equipped index, would stop construction.
                Items.Add(equip.Value, Player.GetItem(equip.Value));
            }

            var skillItems = Player.FindItemDatasByType(new List<ItemType>()
            {
                ItemType.ActiveSkill, ItemType.MainSkill, ItemType.PassiveSkill
            });
            foreach (var skillItem in skillItems)
            {
                // Every owned skill-type item is included, not only equipped ones, keyed by its
                // ItemIndex.
                Items.Add(skillItem.ItemIndex, skillItem);
            }
        }
        
        public Dictionary<PropType, int> CalcProps()
        {
            // An empty item list is passed, so only profession, level and jingjie count;
            // CalcBattleProps adds equipment and skills.
            return Formula.CalcCharacterAllProps(Profession, Level, Jingjie, new List<ItemData>());
        }

        public Dictionary<PropType, int> CalcBattleProps()
        {
            return BattleFormula.CalcCharacterAllBattleProps(Profession, Level, Jingjie, GetEquipItems(), GetSkillItems());
        }
        
        public ItemData GetItem(int index)
        {
            Items.TryGetValue(index, out var ret);
            return ret;
        }

        public List<ItemData> GetEquipItems()
        {
            var ret = new List<ItemData>();
            foreach (var kv in Equips)
            {
                if (kv.Value > 0)
                {
                    ret.Add(GetItem(kv.Value));
                }
            }

            return ret;
        }

        public Dictionary<EquipPos, ItemData> GetEquipItemDict()
        {
            var ret = new Dictionary<EquipPos, ItemData>();
            foreach (var kv in Equips)
            {
                // Every slot is included, empty ones too, each mapping to GetItem's result for its
                // index, which is null when Items lacks that index.
                ret.Add(kv.Key, GetItem(kv.Value));
            }

            return ret;
        }

        public ItemData GetMainSkillItem()
        {
            var mainSkills = new Dictionary<int, int>();
            if (!EquipedSkills.TryGetValue(ItemType.MainSkill, out mainSkills))
            {
                return null;
            }

            // A MainSkill group without slot 0 leaves index at 0, which is then looked up like any
            // other index.
            mainSkills.TryGetValue(0, out var index);
            return GetItem(index);
        }

        public List<ItemData> GetPassiveSkillItems()
        {
            var ret = new List<ItemData>();
            Dictionary<int, int> passiveSkills;
            if (!EquipedSkills.TryGetValue(ItemType.PassiveSkill, out passiveSkills))
            {
                return ret;
            }

            foreach (var kv in passiveSkills)
            {
                // Each slot adds GetItem's result as it is, so an index missing from Items adds
                // null.
                ret.Add(GetItem(kv.Value));
            }

            return ret;
        }

        public List<ItemData> GetActiveSkillItems()
        {
            var ret = new List<ItemData>();
            Dictionary<int, int> activeSkills;
            if (!EquipedSkills.TryGetValue(ItemType.ActiveSkill, out activeSkills))
            {
                return ret;
            }

            foreach (var kv in activeSkills)
            {
                ret.Add(GetItem(kv.Value));
            }

            return ret;
        }

        public List<ItemData> GetSkillItems()
        {
            // Same order as in GamePlayerInfo: active skills, then passive skills, then the main
            // skill if one is found.
            var ret = GetActiveSkillItems();
            ret.AddRange(GetPassiveSkillItems());
            var mainSkill = GetMainSkillItem();
            if (mainSkill != null)
            {
                ret.Add(mainSkill);
            }

            return ret;
        }
        
        public override ushort GetOpCode()
        {
            return 16324;
        }
    }
}
