/*
 * Holds a free 3D position, rotation and scale, and lets running actions take over the reported
 * values. At Start it subscribes to the entity's ActionAgentComponent. When an action starts, an
 * IPosAction or IRotAction among the action entity's components becomes the source the getters use
 * until that action entity ends. Setters ignore equal or invalid values; otherwise they store the
 * value, mark dirty and raise an update event. End unsubscribes from the agent.
 */
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [MessagePackObject]
    public class TransformComponent : EcComponent
    {

        public delegate void PosUpdatedDel(TransformComponent transform, Vector3 prePos);
        public delegate void RotUpdatedDel(TransformComponent transform, Quaternion preRot);
        public event PosUpdatedDel OnPosUpdated;
        public event RotUpdatedDel OnRotUpdated;

        private Vector3 _Position;
        private Quaternion _Rotation;

        //逻辑层只需要记录坐标和旋转，用3个值完全够了
        [Key(0)]
        public Vector3 Position
        {
            get
            {
                // While an action drives position, the getter returns its computed value and
                // ignores _Position.
                if (PosAction!=null)
                {
                    return PosAction.CalcPos();
                }
                return _Position;
            }

            set
            {
                // Compares against the stored value, not the action-driven one.
                if (_Position == value)
                {
                    return;
                }

                // Values failing MathUtils.IsValid are logged and discarded, leaving the stored
                // value and listeners untouched.
                if (MathUtils.IsValid(value) == false)
                {
                    LogUtils.Error(string.Format("Set Position not valid, value:{0}", value));
                    return;
                }

                // prePos is the stored value, which can differ from what the getter returned
                // during an action.
                var prePos = _Position;
                _Position = value;
                Dirty();
                if (OnPosUpdated != null)
                {
                    OnPosUpdated(this, prePos);
                }
            }
        }

        [Key(1)]
        public Quaternion Rotation
        {
            get
            {
                if (RotAction != null)
                {
                    return RotAction.CalcRot();
                }
                return _Rotation;
            }

            set
            {
                if (_Rotation == value)
                {
                    return;
                }

                if (MathUtils.IsValid(value) == false)
                {
                    LogUtils.Error(string.Format("Set Rotation not valid, value:{0}", value));
                    return;
                }

                var preRot = _Rotation;
                _Rotation = value;
                Dirty();
                if (OnRotUpdated != null)
                {
                    OnRotUpdated(this, preRot);
                }
            }
        }

        /// <summary>
        /// Defaults to one, so a new transform has unit scale.
        /// </summary>
        private Vector3 _Scale = Vector3.one;
        [Key(2)]
        public Vector3 Scale
        {
            get
            {
                return _Scale;
            }

            set
            {
                // No equality or validity check here, so every assignment dirties, unlike Position
                // and Rotation.
                _Scale = value;
                Dirty();
            }
        }

        private ActionAgentComponent ActionAgent;

        private IPosAction PosAction;
        private IRotAction RotAction;
        public override void Start()
        {
            
            ActionAgent = GetComponent<ActionAgentComponent>();
            // Without an agent no action override is ever set, and the getters always return
            // stored values.
            if (ActionAgent != null)
            {
                ActionAgent.OnActionStart += ActionAgent_OnActionStart;
            }

        }

        public override void End(MySerializable userData)
        {
            if (ActionAgent != null)
            {
                ActionAgent.OnActionStart -= ActionAgent_OnActionStart;
            }
        }

        private void ActionAgent_OnActionStart(ActionAgentComponent actionAgent,ActionComponent action)
        {
            foreach (var actionComponent in action.Entity.ComponentList)
            {
                if (actionComponent is IPosAction)
                {
                    // A later position action replaces the current one after the clash is logged.
                    if (PosAction != null)
                    {
                        LogUtils.Error(string.Format("duplicate posAction, preAction:{0} action:{1}",PosAction.GetType(),actionComponent.GetType()));
                        
                    }
                    PosAction = actionComponent as IPosAction;
                    action.Entity.OnEntityEnd +=Entity_OnEntityEnd_Pos;
                    // Because of continue and else, a component implementing both interfaces is
                    // taken only as a position action.
                    continue;
                }else if (actionComponent is IRotAction)
                {
                    if (RotAction != null)
                    {
                        LogUtils.Error(string.Format("duplicate rotAction, preAction:{0} action:{1}", RotAction.GetType(), actionComponent.GetType()));
                    }
                    RotAction = actionComponent as IRotAction;
                    action.Entity.OnEntityEnd += Entity_OnEntityEnd_Rot;
                }
            }
        }

        private void Entity_OnEntityEnd_Pos(EcEntity obj)
        {
            // Clears the override without writing anything, so the getter falls back to the last
            // stored _Position.
            PosAction = null;
        }
        private void Entity_OnEntityEnd_Rot(EcEntity obj)
        {
            RotAction = null;
        }


        public override ushort GetOpCode()
        {
            return 9850;
        }

    }

}
