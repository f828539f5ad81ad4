/*
 * Builds an entity's final stats from three layers: level props from LevelPropParser scaled by the
 * info's factors, the serialized Props additions, and per-status props. UpdateFinalProps rebuilds
 * FinalProps from scratch and raises OnPropUpdated. Awake runs it first; AddProps, AddStatusProps
 * and RemoveStatusProps run it again only once the component is awake. Changes made before Awake
 * are therefore folded in by the first rebuild. GetProp reads FinalProps through BattleFormula.
 */
using Config;
using MessagePack;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Common
{
    [Serializable]
    public class PropComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// A PropId of zero or less skips the level table, so the base layer is empty.
        /// </summary>
        public int PropId;
        public Dictionary<PropType, int> PropFactors;
    }

    [MessagePackObject]
    public partial class PropComponent : EcComponent<PropComponentInfo>
    {
        private Dictionary<PropType, int> _Props = new Dictionary<PropType, int>();
        private ElementType _ElementType;

        /// <summary>
        /// Not serialized; it is rebuilt locally from the other layers.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public Dictionary<PropType, int> FinalProps;
        [IgnoreMember]
        [JsonIgnore]
        public Dictionary<int, Dictionary<PropType, int>> StatusProps = new Dictionary<int, Dictionary<PropType, int>>();
        private LevelComponent LevelComp;

        [Key(0)]
        public Dictionary<PropType, int> Props
        {
            get => _Props;
            set { _Props = value; Dirty(); }
        }

        [Key(1)]
        public ElementType ElementType
        {
            get => _ElementType;
            set { _ElementType = value; Dirty(); }
        }

        public delegate void PropDel(PropComponent propComp);
        public event PropDel OnPropUpdated;

        public override void Awake()
        {
            // LevelComp is fetched before the rebuild, because UpdateFinalProps reads its Level
            // when PropId is positive.
            LevelComp = this.GetComponent<LevelComponent>();
            UpdateFinalProps();
        }

        public void Init(Dictionary<PropType, int> props, ElementType elementType)
        {
            AddProps(props);
            ElementType = elementType;
        }

        public void AddProps(Dictionary<PropType, int> props)
        {
            Props = BattleFormula.AddProps(Props, props);
            if (Awaked)
            {
                UpdateFinalProps();
            }
            Dirty();
        }

        public void AddStatusProps(int statusId, Dictionary<PropType, int> props)
        {
            // Add throws if the status id already has props, so an entry must be removed before it
            // is replaced.
            StatusProps.Add(statusId, props);
            if (Awaked)
            {
                UpdateFinalProps();
            }
        }

        public void RemoveStatusProps(int statusId)
        {
            // An unknown id removes nothing, but the props are still rebuilt.
            StatusProps.Remove(statusId);
            if (Awaked)
            {
                UpdateFinalProps();
            }
        }

        /// <summary>
        /// Reads the combined value, not the raw Props entry.
        /// </summary>
        public float GetProp(PropType propType)
        {
            return BattleFormula.GetProp(FinalProps, propType);
        }

        private void UpdateFinalProps()
        {
            if (Info.PropId <= 0)
            {
                FinalProps = new Dictionary<PropType, int>();
            }
            else
            {
                var levelProps = ConfigManager.Instance.GetParser<LevelPropParser>().GetProps(Info.PropId, LevelComp.Level);
                if (levelProps != null)
                {
                    FinalProps = BattleFormula.ScaleProps(levelProps, Info.PropFactors, false);
                }
                else
                {
                    LogUtils.Error(string.Format("Prop not found, classId:{0} propId:{1} level:{2}", Entity.ClassId, Info.PropId, LevelComp.Level));
                    FinalProps = new Dictionary<PropType, int>();
                }
            }

            // The layers are added in order: base, then Props, then each status entry in
            // enumeration order.
            FinalProps = BattleFormula.AddProps(FinalProps, Props);
            foreach(var pair in StatusProps)
            {
                FinalProps = BattleFormula.AddProps(FinalProps, pair.Value);
            }

            // Raised on every rebuild, including the first one in Awake; SkillAgentComponent
            // listens to this to recompute skill props.
            if (OnPropUpdated != null)
            {
                OnPropUpdated(this);
            }
        }

        public override ushort GetOpCode()
        {
            return 42900;
        }
    }
}
