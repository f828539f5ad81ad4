/*
 * Skill-driven move action that places the applied entity's grid transform straight on the
 * serialized TargetPos. MoveDuration is kept in shared info rather than per action.
 */
using MessagePack;

namespace Common
{
    [System.Serializable]
    public class ActionSkillMoveComponentInfo:EcComponentInfo
    {
        public float MoveDuration;
    }


    [MessagePackObject]
    public class ActionSkillMoveComponent : ActionBaseComponent<ActionSkillMoveComponentInfo>
    {
        [Key(0)]
        public Pos2d TargetPos;

        public override void Run()
        {

            // An entity without a grid transform is logged and left unmoved.
            if (ApplyEntity.GridTransform == null)
            {
                LogUtils.Error("move behaviour Transform not exist:" + Action.ApplyId + " entityClassId:" + ApplyEntity.ClassId);
                return;
            }
            ApplyEntity.GridTransform.Pos = TargetPos;
        }
        public override ushort GetOpCode()
        {
            return 52962;
        }
    }
}
