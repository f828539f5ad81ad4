/*
 * A modifaction that carries an equip slot. Run builds it for an entity and hands it to the
 * container's RunModifaction, and RunImpl takes the item in that slot off the entity's
 * EquipAgentComponent.
 */
using MessagePack;

namespace Common
{
    [MessagePackObject]
    public class TakeOffEquipModifaction : EcModifaction
    {
        [Key(1)]
        public EquipPos EquipPos;

        protected override void RunImpl(EcEntity entity)
        {
            entity.GetComponent<EquipAgentComponent>().TakeOff(EquipPos);
        }

        public static void Run(EcEntity entity, EquipPos pos)
        {
            var mf = new TakeOffEquipModifaction();
            // EntityId is set so the modifaction is applied to this entity.
            mf.EntityId = entity.Id;
            mf.EquipPos = pos;

            entity.Container.RunModifaction(mf);
        }

        public override ushort GetOpCode()
        {
            return 30174;
        }
    }
}
