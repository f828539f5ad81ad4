/*
 * Marks an entity as an action. ApplyId names the target entity and is serialized with the
 * component; ActionType is read from the entity's config info and is never sent.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class ActionComponentInfo : EcComponentInfo
    {
        public ActionType ActionType;
    }

    /// <summary>
    /// 行动实体的标记：作用于ApplyId实体，由其ActionAgentComponent启动
    /// </summary>
    [MessagePackObject]
    public class ActionComponent : EcComponent<ActionComponentInfo>
    {
        private int _ApplyId;
        [Key(0)]
        public int ApplyId
        {
            get => _ApplyId;
            set
            {
                _ApplyId = value;
                // The component is marked dirty on every assignment, even when the value is
                // unchanged.
                Dirty();
            }
        }

        /// <summary>
        /// 行动类型由行动实体的配置决定
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public ActionType ActionType
        {
            get
            {
                return Info.ActionType;
            }
        }

        public override ushort GetOpCode()
        {
            return 44040;
        }
    }
}
