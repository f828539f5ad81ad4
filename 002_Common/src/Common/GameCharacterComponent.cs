/*
 * Per-character component that holds the serialized death flag and gives cached access to sibling
 * components on the same entity. Setting Die to a new value calls Dirty and then raises OnDie with
 * the new state. The component getters look each sibling up once and keep it.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [MessagePackObject(false)]
    public class GameCharacterComponent : EcComponent<GameCharacterComponentInfo>
    {
        public event System.Action<bool> OnDie;
		private bool _Die;
        [Key(0)]
        public bool Die
        {
            get => _Die;
            set
            {
                // Setting the same value again is ignored, so OnDie fires only on an actual
                // change.
                if(_Die == value)
                    return;

                _Die = value;
                Dirty();
                if(OnDie != null)
                    OnDie(_Die);
            }
        }

        private BattleComponent _Battle;
        [IgnoreMember]
        [JsonIgnore]
		public BattleComponent Battle
		{
			get
			{
				// Only a non-null lookup is cached. If the entity has no BattleComponent, every
				// access calls GetComponent again and returns null. The other getters below follow
				// the same pattern.
				if(_Battle == null)
					_Battle = this.GetComponent<BattleComponent>();

				return _Battle;
			}
		}
        
        private CharacterComponent _Character;
        [IgnoreMember]
        [JsonIgnore]
		public CharacterComponent Character
		{
			get
			{
				if(_Character == null)
					_Character = this.GetComponent<CharacterComponent>();

				return _Character;
			}
		}
        
        private MonsterComponent _Monster;
        [IgnoreMember]
        [JsonIgnore]
		public MonsterComponent Monster
		{
			get
			{
				if(_Monster == null)
					_Monster = this.GetComponent<MonsterComponent>();

				return _Monster;
			}
		}
        
        private SkillAgentComponent _SkillAgent;
        [IgnoreMember]
        [JsonIgnore]
		public SkillAgentComponent SkillAgent
		{
			get
			{
				if(_SkillAgent == null)
					_SkillAgent = this.GetComponent<SkillAgentComponent>();

				return _SkillAgent;
			}
		}
        
        private ActionAgentComponent _ActionAgent;
        [IgnoreMember]
        [JsonIgnore]
		public ActionAgentComponent ActionAgent
		{
			get
			{
				if(_ActionAgent == null)
					_ActionAgent = this.GetComponent<ActionAgentComponent>();

				return _ActionAgent;
			}
		}

        public override ushort GetOpCode()
		{ 
			return 27356; 
		}
    }
}
