/*
 * Keeps the entity's equipped items keyed by slot. Equip and TakeOff change one slot, raise
 * OnEquipUpdated and mark the component dirty; the wear and take-off modifactions call them.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace Common
{
    [MessagePackObject]
    public partial class EquipAgentComponent : EcComponent
    {
        private Dictionary<EquipPos, ItemData> _Equips;

        public event Action OnEquipUpdated;

        [Key(0)]
        public Dictionary<EquipPos, ItemData> Equips
        {
            get => _Equips;
            set { _Equips = value; Dirty(); }
        }

        public void Init(Dictionary<EquipPos, ItemData> equips)
        {
            // Copies the dictionary, so later changes by the caller do not reach this component; a
            // null argument throws.
            Equips = new Dictionary<EquipPos, ItemData>(equips);
        }

        public ItemData GetEquipItem(EquipPos pos)
        {
            // An empty slot yields ItemData's default value.
            Equips.TryGetValue(pos, out var item);
            return item;
        }

        public void Equip(EquipPos pos, ItemData  itemData)
        {
            // Replaces any item already in the slot; the event fires before Dirty.
            Equips[pos] = itemData;

            OnEquipUpdated?.Invoke();

            Dirty();
        }

        public void TakeOff(EquipPos pos)
        {
            // Taking off an empty slot changes nothing, but it still raises the event and marks
            // the component dirty.
            Equips.Remove(pos);

            OnEquipUpdated?.Invoke();

            Dirty();
        }

        public override ushort GetOpCode()
        {
            return 6976;
        }
    }
}
