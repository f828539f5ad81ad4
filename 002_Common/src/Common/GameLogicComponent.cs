/*
 * Base for game-logic components. Game gives cached access to the GameComponent on the same
 * entity, and the generic form adds Info, a typed view of the component's config.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [MessagePackObject(false)]
    public class GameLogicComponent : EcComponent
    {
        private GameComponent _Game;
        [IgnoreMember]
        [JsonIgnore]
        public GameComponent Game
        {
            get
            {
                if(_Game == null)
                    _Game = this.GetComponent<GameComponent>();

                return _Game;
            }
        }

        public override ushort GetOpCode()
        {
            return 42396;
        }
    }

    [MessagePackObject(false)]
    public class GameLogicComponent<T> : GameLogicComponent where T : EcComponentInfo
    {
        private T _TypedInfo;
        [IgnoreMember]
        [JsonIgnore]
        public T Info
        {
            get
            {
                // The cast yields null when _Info is not a T. A null result is not cached, so the
                // cast repeats on each access.
                if (_TypedInfo == null)
                    _TypedInfo = _Info as T;

                return _TypedInfo;
            }
        }
    }
}
