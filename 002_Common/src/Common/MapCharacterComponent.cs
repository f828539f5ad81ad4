/*
 * Serialized HP percentage and action power of a map character. Each setter ignores an equal
 * value; otherwise it stores the value, marks the component dirty and raises its own event.
 * Character looks up the CharacterComponent on the same entity lazily and caches it.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class MapCharacterComponentInfo : EcComponentInfo
    {
    }

    /// <summary>
    /// 大世界中的角色：血量百分比和体力
    /// </summary>
    [MessagePackObject]
    public class MapCharacterComponent : EcComponent<MapCharacterComponentInfo>
    {
        public delegate void HpUpdateDel(MapCharacterComponent character, float hpPercent);
        public delegate void ActionPowerUpdateDel(MapCharacterComponent character, int actionPower);

        public event HpUpdateDel OnHpUpdate;
        public event ActionPowerUpdateDel OnActionPowerUpdate;

        private float _HpPercent;
        [Key(0)]
        public float HpPercent
        {
            get => _HpPercent;
            set
            {
                // The float is compared exactly, so even a tiny difference counts as a change and
                // raises OnHpUpdate.
                if (_HpPercent == value)
                {
                    return;
                }
                // The field is stored before the event is raised, so handlers that read HpPercent
                // see the new value.
                _HpPercent = value;
                Dirty();
                if (OnHpUpdate != null)
                {
                    OnHpUpdate(this, _HpPercent);
                }
            }
        }

        private int _ActionPower;
        [Key(1)]
        public int ActionPower
        {
            get => _ActionPower;
            set
            {
                if (_ActionPower == value)
                {
                    return;
                }
                // The field is stored before the event is raised, so handlers that read
                // ActionPower see the new value.
                _ActionPower = value;
                Dirty();
                if (OnActionPowerUpdate != null)
                {
                    OnActionPowerUpdate(this, _ActionPower);
                }
            }
        }

        private CharacterComponent _Character;
        [IgnoreMember]
        [JsonIgnore]
        public CharacterComponent Character
        {
            get
            {
                if (_Character == null)
                {
                    // Only a non-null result is cached; a missing component is looked up again on
                    // the next access.
                    _Character = this.GetComponent<CharacterComponent>();
                }
                return _Character;
            }
        }

        public override ushort GetOpCode()
        {
            return 17381;
        }
    }
}
