/*
 * Small enums for map entry and exit, map kind, map notices and monster rank.
 */
namespace Common
{
    public enum EnterAndLeaveType
    {
        Enter,
        Leave
    }

    public enum MapType
    {
        World,
        Corporation,
        Dungeon
    }
    
    public enum MapNotifyType
    {
        GameEnd,
    }

    public enum MonsterType
    {
        Normal,
        Elite,
        Boss
    }
}
