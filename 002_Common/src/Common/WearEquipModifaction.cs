/*
 * A modifaction that carries an equip slot and an item. Run builds it for an entity and hands it
 * to the container's RunModifaction, and RunImpl puts the item into that slot on the entity's
 * EquipAgentComponent.
 */
using MessagePack;

namespace Common
{
    [MessagePackObject]
    public class WearEquipModifaction : EcModifaction
    {
        [Key(1)]
        public EquipPos EquipPos;

        [Key(2)]
        public ItemData ItemData;

        protected override void RunImpl(EcEntity entity)
        {
            // Equip replaces any item already in the slot and raises OnEquipUpdated.
            entity.GetComponent<EquipAgentComponent>().Equip(EquipPos, ItemData);
        }

        public static void Run(EcEntity entity, EquipPos pos, ItemData itemData)
        {
            var mf = new WearEquipModifaction();
            mf.EntityId = entity.Id;
            mf.EquipPos = pos;
            mf.ItemData = itemData;

            entity.Container.RunModifaction(mf);
        }

        public override ushort GetOpCode()
        {
            return 20207;
        }
    }
}
