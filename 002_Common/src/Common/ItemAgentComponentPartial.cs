/*
 * Holds inventory items keyed by slot index. It supports lookup by index or by item id, and its
 * add, remove and update methods mark the component dirty.
 */
using MessagePack;
using System.Collections.Generic;

namespace Common
{
    [MessagePackObject]
    public partial class ItemAgentComponent : EcComponent
    {
        [Key(0)]
        public Dictionary<int, ItemData> Items { get; set; }

        public void Init(Dictionary<int, ItemData> items)
        {
            Items = new Dictionary<int, ItemData>(items);
        }

        public ItemData GetItem(int index)
        {
            // A missing index yields ItemData's default value.
            Items.TryGetValue(index, out var item);
            return item;
        }

        /// <summary>
        /// Scans in dictionary enumeration order and returns the first item whose Id matches, or
        /// null when none does.
        /// </summary>
        public ItemData FindItem(int itemId)
        {
            foreach (var pair in Items)
            {
                if (pair.Value.Id == itemId)
                {
                    return pair.Value;
                }
            }
            return null;
        }

        public void AddItem(ItemData item)
        {
            // Throws if ItemIndex is already taken; UpdateItem inserts or replaces instead.
            Items.Add(item.ItemIndex, item);

            Dirty();
        }

        public void RemoveItem(int itemIndex)
        {
            // Removing an absent index changes nothing but still marks the component dirty.
            Items.Remove(itemIndex);

            Dirty();
        }

        public void UpdateItem(ItemData item)
        {
            Items[item.ItemIndex] = item;

            Dirty();
        }

        public override ushort GetOpCode()
        {
            return 6991;
        }
    }
}
