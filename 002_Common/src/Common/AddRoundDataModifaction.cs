/*
 * Queues a RoundRuntimeData into an entity's RoundDriverComponent as a serialized modification.
 * Run fills EntityId and Data and passes the object to the container's RunModifaction. RunImpl
 * does the insert; if the entity lacks the driver, it logs the class id and changes nothing.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    [ExplicitOpcode(104)]
    [MessagePackObject(false)]
    public class AddRoundDataModifaction : EcModifaction
    {
        [Key(1)]
        public RoundRuntimeData Data;

        protected override void RunImpl(EcEntity entity)
        {
            var com = entity.GetComponent<RoundDriverComponent>();
            if (com == null)
            {
                LogUtils.Error($"AddRoundDataModifaction entity without RoundDriverComponent, classId:{entity.ClassId}");
                return;
            }

            com.InsertData(Data);
        }

        public static void Run(EcEntity entity, RoundRuntimeData data)
        {
            var mod = new AddRoundDataModifaction();
            mod.EntityId = entity.Id;
            mod.Data = data;

            entity.Container.RunModifaction(mod);
        }

        /// <summary>
        /// Returns the same value as the ExplicitOpcode(104) attribute on the class.
        /// </summary>
        public override ushort GetOpCode()
        {
            return 104;
        }
    }
}
