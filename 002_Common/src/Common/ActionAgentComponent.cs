/*
 * Keeps the list of running action entities that target this entity. Actions join the list in two
 * ways: at Start, by scanning the container for unended entities whose ActionComponent ApplyId is
 * this entity's Id, or through StartAction once the container accepts them. Each entry removes
 * itself when its entity's OnEntityEnd fires. CanStart checks a new action type against every
 * running action in the state mutex table.
 */
using Config;
using MessagePack;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 行动代理：记录作用于本实体的正在进行的行动
    /// 行动实体由代理加入容器，结束时自动移除记录
    /// </summary>
    [MessagePackObject]
    public class ActionAgentComponent : EcComponent
    {
        public delegate void ActionStartDel(ActionAgentComponent actionAgent, ActionComponent action);
        public event ActionStartDel OnActionStart;

        /// <summary>
        /// Holds no duplicates: AddAction checks Contains before it adds and subscribes, so each
        /// action entity is subscribed only once.
        /// </summary>
        private List<ActionComponent> ActionList = new List<ActionComponent>();

        /// <summary>
        /// 容器启动时已在容器中的行动（如进入地图时正在进行的行动）也记录下来
        /// </summary>
        public override void Start()
        {
            foreach (var pair in Container.EntityDict)
            {
                var action = pair.Value.GetComponent<ActionComponent>();
                if (action != null && action.ApplyId == Entity.Id && !pair.Value.Ended)
                {
                    AddAction(action);
                }
            }
        }

        /// <summary>
        /// 行动实体加入容器后记录，并通知OnActionStart；加入过程中就结束的行动不记录
        /// </summary>
        public void StartAction(ActionComponent action)
        {
            // When AddEntity returns false, the action is neither recorded nor announced through
            // OnActionStart.
            if (Container.AddEntity(action.Entity) == false)
            {
                return;
            }
            AddAction(action);
            if (OnActionStart != null)
            {
                OnActionStart(this, action);
            }
        }

        /// <summary>
        /// 按state_mutex表（行：正在进行的行动，列：新行动），任一正在进行的行动要求丢弃新行动时不能开始
        /// </summary>
        public bool CanStart(ActionType actionType)
        {
            var mutex = ConfigManager.Instance.GetParser<StateMutexParser>();
            // An empty list always allows the start. A single Discard result from any running
            // action blocks it; any other behaviour returned by mutex.Get lets it go ahead.
            foreach (var action in ActionList)
            {
                if (mutex.Get(action.ActionType, actionType) == ActionBehaviour.Discard)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 返回该类型的第一个正在进行的行动的实体id，没有时返回-1
        /// </summary>
        public int FindAction(ActionType actionType)
        {
            foreach (var action in ActionList)
            {
                if (action.ActionType == actionType)
                {
                    // Returns the id of the action entity itself, not its ApplyId.
                    return action.Entity.Id;
                }
            }
            return -1;
        }

        public bool HasActionType(ActionType actionType)
        {
            return FindAction(actionType) >= 0;
        }

        private void AddAction(ActionComponent action)
        {
            if (ActionList.Contains(action))
            {
                return;
            }
            ActionList.Add(action);
            action.Entity.OnEntityEnd += ActionEntity_OnEntityEnd;
        }

        private void ActionEntity_OnEntityEnd(EcEntity entity)
        {
            // Unsubscribes first, so this handler runs once per entity; entries are then matched
            // by entity rather than by component.
            entity.OnEntityEnd -= ActionEntity_OnEntityEnd;
            ActionList.RemoveAll(action => action.Entity == entity);
        }

        public override ushort GetOpCode()
        {
            return 35864;
        }
    }
}
