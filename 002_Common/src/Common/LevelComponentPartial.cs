/*
 * Stores the entity's level as a float and marks the component dirty on change; PropComponent
 * reads it to look up level-based props.
 */
using MessagePack;

namespace Common
{
    [MessagePackObject]
    public partial class LevelComponent : EcComponent
    {
        private float _Level;

        [Key(0)]
        public float Level
        {
            get => _Level;
            set { _Level = value; Dirty(); }
        }

        public void Init(float level)
        {
            Level = level;
        }

        public override ushort GetOpCode()
        {
            return 41214;
        }
    }
}
