/*
 * Removes one entity's round data through a modification. The modification targets the entity that
 * owns the RoundDriverComponent, and RoundEntityId names the entity whose data that driver drops.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [ExplicitOpcode(107)]
    [MessagePackObject()]
    public class RemoveRoundDataModifaction : EcModifaction
    {
        [Key(1)]
        public int RoundEntityId;

        protected override void RunImpl(EcEntity entity)
        {
            RoundDriverComponent comp = entity.GetComponent<RoundDriverComponent>();
            if (comp == null)
            {
                LogUtils.Error($"RemoveRoundDataModifaction entity without RoundDriverComponent, classId:{entity.ClassId}");
                return;
            }
            comp.RemoveData(RoundEntityId);
        }

        /// <summary>
        /// entity must hold the RoundDriverComponent; the entity whose data is removed is passed as
        /// entityId. Otherwise RunImpl logs an error and removes nothing.
        /// </summary>
        public static void Run(EcEntity entity, int entityId)
        {
            RemoveRoundDataModifaction modifaction = new RemoveRoundDataModifaction();
            modifaction.EntityId = entity.Id;
            modifaction.RoundEntityId = entityId;
            entity.Container.RunModifaction(modifaction);
        }

        public override ushort GetOpCode()
        {
            return 107;
        }
    }
}
