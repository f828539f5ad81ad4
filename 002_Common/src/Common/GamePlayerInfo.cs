/*
 * Builds a serializable snapshot of a player for a game node. It holds the player's identity,
 * faction slot, health fraction and full ItemData for every equipped item and equipped skill. The
 * main constructor resolves each item index on the Player through GetItem, so props can be
 * computed later without the Player. The skill getters read EquipedSkills, grouped by ItemType and
 * then slot number, and CalcProps passes their combined output and the equipment list to
 * BattleFormula.
 */
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    /// <summary>
    /// Key numbers fix the MessagePack field order; the parameterless constructor leaves Equips and
    /// EquipedSkills null until deserialization fills them.
    /// </summary>
    [MessagePackObject(false)]
    public class GamePlayerInfo : MySerializable
    {
        [Key(0)] public int NodeId;
        [Key(1)] public int Handle;
        [Key(2)] public long Id;
        [Key(3)] public int Faction;
        [Key(4)] public int FactionIndex;
        [Key(5)] public Profession Profession;
        [Key(6)] public string Name;
        [Key(7)] public string Icon;
        [Key(8)] public int Level;
        [Key(9)] public Jingjie Jingjie;
        [Key(10)] public float HpPercent;
        [Key(11)] public bool Gm;
        [Key(12)] public Dictionary<EquipPos, ItemData> Equips;
        [Key(13)] public Dictionary<ItemType, Dictionary<int, ItemData>> EquipedSkills;
        [Key(14)] public bool ManualBattle;

        public GamePlayerInfo()
        {
        }

        /// <summary>
        /// Copies the Player's fields and replaces its item indices with ItemData objects; node,
        /// handle, faction, slot and health fraction come from the caller.
        /// </summary>
        public GamePlayerInfo(Player player, int nodeId, int handle, int faction, int factionIndex, float hpPercent)
        {
            NodeId = nodeId;
            Handle = handle;
            Id = player.Id;
            Faction = faction;
            FactionIndex = factionIndex;
            Profession = player.Profession;
            Name = player.Name;
            Icon = player.Icon;
            Level = player.Level;
            Jingjie = player.Jingjie;
            HpPercent = hpPercent;
            Gm = player.Gm;
            Equips = new Dictionary<EquipPos, ItemData>();
            foreach (var equip in player.Equips)
            {
                // Each slot keeps its key from Player.Equips even if the resolved value is null;
                // the getters below skip null values.
                var equipData = player.GetItem(equip.Value);
                Equips.Add(equip.Key, equipData);
            }

            EquipedSkills = new Dictionary<ItemType, Dictionary<int, ItemData>>();
            foreach (var dict in player.EquipedSkills)
            {
                var itemDict = new Dictionary<int, ItemData>();
                EquipedSkills.Add(dict.Key, itemDict);
                foreach (var kv in dict.Value)
                {
                    var itemData = player.GetItem(kv.Value);
                    itemDict.Add(kv.Key, itemData);
                }
            }
        }

        public Dictionary<PropType, int> CalcProps()
        {
            // Battle props come only from profession, level, jingjie and the non-null equip and
            // skill items gathered below.
            return BattleFormula.CalcCharacterAllBattleProps(Profession, Level, Jingjie, GetEquipItems(), GetSkillItems());
        }

        public ElementType GetElementType()
        {
            var data = GetMainSkillItem();
            // The element comes from the main skill's config, and is ElementType.None when there
            // is no main skill.
            return data?.Info.ElementType ?? ElementType.None;
        }

        public ItemData GetMainSkillItem()
        {
            var mainSkills = new Dictionary<int, ItemData>();
            // With no MainSkill group there is no main skill; otherwise only slot 0 is read, and a
            // missing slot 0 gives null.
            if (!EquipedSkills.TryGetValue(ItemType.MainSkill, out mainSkills))
            {
                return null;
            }

            ItemData ret;
            mainSkills.TryGetValue(0, out ret);
            return ret;
        }

        public List<ItemData> GetPassiveSkillItems()
        {
            var ret = new List<ItemData>();
            Dictionary<int, ItemData> passiveSkills;
            if (!EquipedSkills.TryGetValue(ItemType.PassiveSkill, out passiveSkills))
            {
                return ret;
            }

            foreach (var kv in passiveSkills)
            {
                if (kv.Value != null)
                {
                    ret.Add(kv.Value);
                }
            }

            return ret;
        }

        public List<ItemData> GetActiveSkillItems()
        {
            var ret = new List<ItemData>();
            Dictionary<int, ItemData> activeSkills;
            if (!EquipedSkills.TryGetValue(ItemType.ActiveSkill, out activeSkills))
            {
                return ret;
            }

            foreach (var kv in activeSkills)
            {
                if (kv.Value != null)
                {
                    ret.Add(kv.Value);
                }
            }

            return ret;
        }

        public List<ItemData> GetSkillItems()
        {
            // The order is active skills, then passive skills, then the main skill last, with null
            // slots already skipped; for example, two actives, one passive and a main skill give a
            // list of four.
            var ret = GetActiveSkillItems();
            ret.AddRange(GetPassiveSkillItems());
            var mainSkill = GetMainSkillItem();
            if (mainSkill != null)
            {
                ret.Add(mainSkill);
            }

            return ret;
        }

        public List<ItemData> GetEquipItems()
        {
            var ret = new List<ItemData>();
            foreach (var kv in Equips)
            {
                if (kv.Value != null)
                {
                    ret.Add(kv.Value);
                }
            }

            return ret;
        }

        public override ushort GetOpCode()
        {
            return 18148;
        }
    }
}
