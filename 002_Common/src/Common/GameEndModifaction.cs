/*
 * Ends the game by wrapping a winning faction in a modification. Run fills in the target entity id
 * and the faction and hands the modification to the entity's container, and RunImpl calls DoEnd on
 * that entity's GameEndComponent.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [ExplicitOpcode(106)]
    [MessagePackObject()]
    public class GameEndModifaction : EcModifaction
    {
        [Key(1)]
        public int WinFaction;

        protected override void RunImpl(EcEntity entity)
        {
            GameEndComponent comp = entity.GetComponent<GameEndComponent>();
            // If the entity has no GameEndComponent, an error is logged and nothing ends.
            if (comp == null)
            {
                LogUtils.Error($"GameEndModifaction entity without GameEndComponent, classId:{entity.ClassId}");
                return;
            }
            comp.DoEnd(WinFaction);
        }

        public static void Run(EcEntity entity, int winFaction)
        {
            GameEndModifaction modifaction = new GameEndModifaction();
            modifaction.EntityId = entity.Id;
            modifaction.WinFaction = winFaction;
            entity.Container.RunModifaction(modifaction);
        }

        public override ushort GetOpCode()
        {
            return 106;
        }
    }
}
