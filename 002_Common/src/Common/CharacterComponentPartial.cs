/*
 * Stores a player character's player id, profession, name, icon and Jingjie as MessagePack fields,
 * and each setter marks the component dirty. Init assigns all five values in one call.
 */
using MessagePack;

namespace Common
{
    [MessagePackObject]
    public partial class CharacterComponent : EcComponent
    {
        private long _PlayerId;
        private Profession _Profession;
        private string _Name;
        private string _Icon;
        private Jingjie _Jingjie;

        [Key(0)]
        public long PlayerId
        {
            get => _PlayerId;
            set { _PlayerId = value; Dirty(); }
        }
        [Key(1)]
        public Profession Profession
        {
            get => _Profession;
            set { _Profession = value; Dirty(); }
        }
        [Key(2)]
        public string Name
        {
            get => _Name;
            set { _Name = value; Dirty(); }
        }
        [Key(3)]
        public string Icon
        {
            get => _Icon;
            set { _Icon = value; Dirty(); }
        }
        [Key(4)]
        public Jingjie Jingjie
        {
            get => _Jingjie;
            set { _Jingjie = value; Dirty(); }
        }

        /// <summary>
        /// Goes through the property setters, so every field assignment calls Dirty.
        /// </summary>
        public void Init(long id, string name, Profession profession, string icon, Jingjie jingjie)
        {
            PlayerId = id;
            Name = name;
            Profession = profession;
            Icon = icon;
            Jingjie = jingjie;
        }

        public override ushort GetOpCode()
        {
            return 50518;
        }
    }
}
