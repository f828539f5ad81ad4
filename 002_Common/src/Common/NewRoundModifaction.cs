/*
 * Starts a new round through a modification. Run packs the entity's round and the global round.
 * RunImpl writes the first to the entity's RoundComponent and the second to the
 * RoundDriverComponent on the container's root entity.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [ExplicitOpcode(108)]
    [MessagePackObject()]
    public class NewRoundModifaction : EcModifaction
    {
        [Key(1)]
        public int EntityRound;
        [Key(2)]
        public int GlobalRound;

        protected override void RunImpl(EcEntity entity)
        {
            RoundComponent comp = entity.GetComponent<RoundComponent>();
            // If the entity has no RoundComponent, an error is logged and neither round is
            // updated, including the global one.
            if (comp == null)
            {
                LogUtils.Error($"NewRoundModifaction entity without RoundComponent, classId:{entity.ClassId}");
                return;
            }
            comp.Round = EntityRound;
            comp.Container.RootEntity.GetComponent<RoundDriverComponent>().Round = GlobalRound;
        }

        public static void Run(EcEntity entity, int round, int globalRound)
        {
            NewRoundModifaction modifaction = new NewRoundModifaction();
            modifaction.EntityId = entity.Id;
            modifaction.EntityRound = round;
            modifaction.GlobalRound = globalRound;
            entity.Container.RunModifaction(modifaction);
        }

        public override ushort GetOpCode()
        {
            return 108;
        }
    }
}
