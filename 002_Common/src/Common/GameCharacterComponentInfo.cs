/*
 * Character configuration holding only the DestroyOnDie flag.
 */
using MessagePack;

namespace Common
{
    [System.Serializable]
    public class GameCharacterComponentInfo:EcComponentInfo
    {
        public bool DestroyOnDie;
    }
}
