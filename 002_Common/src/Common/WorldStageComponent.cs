/*
 * Holds a stage entity's current state as an index into the configured StateInfos list and
 * serialises it with MessagePack. Each state's sub-states name a behaviour component and a set of
 * condition components, which are found on the same entity by building a type name from a
 * StageComponentType value and loading it by reflection. Setting State marks the component dirty
 * and then notifies subscribers. An index outside the list counts as inactive.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Common
{
    public class WorldStageComponent : EcComponent<WorldStageComponentInfo>
    {
        private int _State;
        /// <summary>
        /// Changing State marks the component dirty before raising OnStateUpdate. An exception from
        /// a handler is logged and swallowed, so the new value stays set.
        /// </summary>
        [Key(0)]
        public int State
        {
            set
            {
                _State = value;
                Dirty();
                try
                {
                    if (OnStateUpdate != null)
                        OnStateUpdate(this);
                }
                catch(Exception e)
                {
                    LogUtils.Exception(e, $"OnStateUpdate exception, classId:{Entity.ClassId} id:{Entity.Id}");
                }
            }
            get
            {
                return _State;
            }
        }
        public event Action<WorldStageComponent> OnStateUpdate;


        public bool IsActive()
        {
            return GetCurStateInfo() != null;
        }

        public bool CheckCondition(EcEntity entity, int index)
        {
            var curStateInfo = GetCurStateInfo();
            // Missing state info, missing sub-states or an index past the end all count as failing
            // the condition check.
            if(curStateInfo == null || curStateInfo.SubStateList == null || index >= curStateInfo.SubStateList.Count)
                return false;

            var subStateInfo = curStateInfo.SubStateList[index];
            // Every condition must pass. A sub-state with an empty condition list passes.
            foreach (var condInfo in subStateInfo.Conditions)
            {
                var condComp = GetComponentByName(condInfo.CompType) as StageConditionComponent;
                if (!condComp.Check(entity, condInfo.CompIndex))
                    return false;
            }

            return true;
        }


        public virtual ValueTuple<EcComponent, int> GetStateBehaviourComponent(int index)
        {
            var curStateInfo = GetCurStateInfo();
            if(curStateInfo == null || curStateInfo.SubStateList == null || index >= curStateInfo.SubStateList.Count)
                return new ValueTuple<EcComponent, int>(null, 0);

            var subStateInfo = curStateInfo.SubStateList[index];
            var stageBehaviourInfo = subStateInfo.Behaviour;
            var stageBehaviourComp = GetComponentByName(stageBehaviourInfo.CompType);
            return new ValueTuple<EcComponent, int>(stageBehaviourComp, stageBehaviourInfo.CompIndex);
        }

        public List<ValueTuple<EcComponent, int>> GetStateBehaviourComponents()
        {
            var ret = new List<ValueTuple<EcComponent, int>>();
            var curStateInfo = GetCurStateInfo();
            if(curStateInfo == null || curStateInfo.SubStateList == null)
                return ret;
            for (int i = 0; i < curStateInfo.SubStateList.Count; ++i)
            {
                ret.Add(GetStateBehaviourComponent(i));
            }
            return ret;
        }

        public StageStateInfo GetCurStateInfo()
        {
            // A negative or too-large State returns null, which makes IsActive false.
            if(State < 0 || State >= Info.StateInfos.Count)
                return null;
            return Info.StateInfos[State];
        }

        protected EcComponent GetComponentByName(StageComponentType compType)
        {
            if(compType == StageComponentType.None)
                return null;

            // The type name is built from the enum member's name, so each StageComponentType must
            // match a Common.Stage…Component class in this assembly.
            var typeName = $"Common.Stage{compType.ToString()}Component";
            Type type = Assembly.GetExecutingAssembly().GetType(typeName);
            if (type == null)
            {
                LogUtils.Error("Component Type " + typeName + " not exist");
                return null;
            }
            return GetComponent(type);
        }

        public bool InInteractiveRange(Pos2d pos)
        {
            // The interactive range is tested in coordinates relative to the entity's grid
            // position.
            var relativePos = pos - GridTransform.Pos;
            return Info.InteractiveRange.Contains(relativePos);
        }

        public override ushort GetOpCode()
        {
            return 39268;
        }
    }
}
