/*
 * Debug settings component. When it is attached to the game entity, GameComponent.IsDebugGame
 * reports true. Settings is serialized under key 0, with AiOn false by default.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    [MessagePackObject(false)]
    public class GameDebugSetting
    {
        [Key(0)]
        public bool AiOn;
    }

    [MessagePackObject(false)]
    [ServerOnly]
    public class GameDebugCenterComponent : GameLogicComponent
    {
        [Key(0)]
        public GameDebugSetting Settings = new GameDebugSetting();

        public override ushort GetOpCode()
        {
            return 35859;
        }
    }
}
