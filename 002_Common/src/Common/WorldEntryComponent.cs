/*
 * World entry component. It holds an active flag and an index, marks itself dirty whenever either
 * is set, and raises OnActived when the flag turns on.
 */
using System;
using MessagePack;

namespace Common
{
    /// <summary>
    /// 大世界入口（降临点），激活后才能在此创建角色或传送
    /// </summary>
    [MessagePackObject]
    public class WorldEntryComponent : EcComponent
    {
        public event Action<WorldEntryComponent> OnActived;

        private bool _Active;
        [Key(0)]
        public bool Active
        {
            get => _Active;
            set
            {
                // Assigning the current value returns early: no Dirty and no event.
                if (_Active == value)
                {
                    return;
                }
                _Active = value;
                Dirty();
                // Fires only on a change from false to true, after Dirty; deactivating just marks
                // dirty. Because the keyed members are properties, a MessagePack read also assigns
                // through this setter.
                if (_Active && OnActived != null)
                {
                    OnActived(this);
                }
            }
        }

        private int _Index;
        [Key(1)]
        public int Index
        {
            get => _Index;
            set
            {
                // Unlike Active, Index marks dirty even when the value does not change.
                _Index = value;
                Dirty();
            }
        }

        public override ushort GetOpCode()
        {
            return 57199;
        }
    }
}
