/*
 * Config and data types for spawning a fixed set of monsters, plus the server-only component that
 * carries that config. GameMonsterInfo describes one monster, facing Left and in the monster
 * faction by default. GameMonsterInfoList wraps a list so it can be packed as its own serializable
 * type, and it converts to and from List<GameMonsterInfo> implicitly.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    [MessagePackObject(false)]
    public class GameMonsterInfo : MySerializable
    {
        [Key(0)]
        public int Id;

        [Key(1)]
        public Pos2d Pos;

        [Key(2)]
        public Direction Rot = Direction.Left;

        [Key(3)]
        public float LevelAdd;

        [Key(4)]
        public int Faction = Const.MonsterFaction;

        public override ushort GetOpCode()
        {
            return 23911;
        }
    }

    [Serializable]
    [MessagePackObject(false)]
    public class GameMonsterInfoList : MySerializable
    {
        [Key(0)]
        public List<GameMonsterInfo> List;

        public static implicit operator List<GameMonsterInfo>(GameMonsterInfoList list)
        {
            // Null converts to null in both directions. Otherwise this operator returns the
            // wrapped list, and the reverse operator stores the given list itself in a new
            // wrapper.
            if (list == null)
                return null;

            return list.List;
        }

        public static implicit operator GameMonsterInfoList(List<GameMonsterInfo> list)
        {
            if (list == null)
                return null;

            return new GameMonsterInfoList() { List = list };
        }

        public override ushort GetOpCode()
        {
            return 5591;
        }
    }

    [Serializable]
    public class GameMonsterNormalComponentInfo : EcComponentInfo
    {
        public int Level;
        public List<GameMonsterInfo> Monsters;
        public int DefViewRange;
    }

    [MessagePackObject(false)]
    [ServerOnly]
    public class GameMonsterNormalComponent : GameLogicComponent<GameMonsterNormalComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 41609;
        }
    }
}
