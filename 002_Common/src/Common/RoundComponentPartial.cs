/*
 * Tracks an entity's round counter; assigning a new value marks the component dirty and raises
 * OnRoundUpdated. CalcRoundInterval derives the interval from the final props through
 * BattleFormula.
 */
using MessagePack;

namespace Common
{
    [MessagePackObject]
    [Require(typeof(PropComponent))]
    public partial class RoundComponent : EcComponent
    {
        private int _Round;
        private PropComponent PropComp;
        private RoundDriverComponent RoundDriver;

        [Key(0)]
        public int Round
        {
            get => _Round;
            set
            {
                // Assigning the current value does nothing; for example, setting 3 when Round is
                // already 3 neither marks the component dirty nor notifies listeners.
                if (_Round == value) return;
                _Round = value;
                Dirty();
                OnRoundUpdated?.Invoke(this);
            }
        }

        public delegate void RoundDel(RoundComponent roundComp);
        public event RoundDel OnRoundUpdated;

        public override void Awake()
        {
            PropComp = GetComponent<PropComponent>();
            RoundDriver = Container.RootEntity.GetComponent<RoundDriverComponent>();
        }

        public float CalcRoundInterval()
        {
            return BattleFormula.CalcRoundInterval(PropComp.FinalProps);
        }

        public override ushort GetOpCode()
        {
            return 947;
        }
    }
}
