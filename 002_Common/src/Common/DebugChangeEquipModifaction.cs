/*
 * Debug modification that forces an entity to wear a given equipment with chosen level, upgrade
 * and refine values. Run packs the arguments with the entity id and submits them through the
 * container. RunImpl reuses an equipped item with the same id or builds a new one. It then
 * overwrites the item's equip parameters and equips it at the position read from the
 * EquipInfoParser config.
 */
using System.Collections.Generic;
using Config;
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    public class DebugChangeEquipModifaction : EcModifaction
    {
        [Key(1)]
        public int EquipId;

        [Key(2)]
        public int Level;

        [Key(3)]
        public int UpgradeLevel;

        [Key(4)]
        public List<int> RefineLevels;

        protected override void RunImpl(EcEntity entity)
        {
            var com = entity.GetComponent<EquipAgentComponent>();
            
            ItemData origin = null;
            // There is no break, so if several slots hold the same id, the last one enumerated is
            // used.
            foreach(var kv in com.Equips)
            {
                if(kv.Value.Id == EquipId)
                {
                    origin = kv.Value;
                }
            }

            if(origin == null)
            {
                origin = new ItemData();
                // New items take the lowest item index not used by current equips; see
                // FindFreeItemIndex.
                origin.ItemIndex = FindFreeItemIndex(com.Equips);
                origin.Id = EquipId;
                origin.Count = 1;
                origin.AddParam(new ItemParamEquip());
            }

            var param = origin.GetParam<ItemParamEquip>();
            param.Level = Level;
            param.UpgradeLevel = UpgradeLevel;
            param.RefineLevel = RefineLevels;

            var info = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(EquipId);

            com.Equip(info.TypeInfo.EquipPos, origin);
        }

        private int FindFreeItemIndex(Dictionary<EquipPos, ItemData> equips)
        {
            List<int> used = new List<int>();
            foreach(var kv in equips)
            {
                used.Add(kv.Value.ItemIndex);
            }

            // Scans 1 to 9999 for the first index not in use. With used {1, 2, 4} it returns 3,
            // and it returns -1 only when every index in that range is taken.
            for(int i = 1; i < 10000; ++i)
            {
                if(used.Contains(i))
                    continue;

                return i;
            }

            return -1;
        }

        public static void Run(EcEntity entity, int equipId, int level, int upgradeLevel, List<int> refineLevels)
        {
            var mod = new DebugChangeEquipModifaction();
            mod.EntityId = entity.Id;
            mod.EquipId = equipId;
            mod.Level = level;
            mod.UpgradeLevel = upgradeLevel;
            mod.RefineLevels = refineLevels;

            entity.Container.RunModifaction(mod);
        }

        public override ushort GetOpCode()
        {
            return 14531;
        }
    }
}
