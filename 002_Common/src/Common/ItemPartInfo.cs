/*
 * Base class for type-specific item data linked to an ItemInfo: it supplies the default item_desc_
 * description and generates no item params unless overridden.
 */
namespace Common
{
    public class ItemPartInfo
    {
        public ItemInfo ItemInfo;

        public virtual string GetDesc()
        {
            return Formula.GetItemDesc(ItemInfo.ClassId);
        }

        public virtual void GenerateItemParams(ItemData item)
        {
            
        }
    }
}
