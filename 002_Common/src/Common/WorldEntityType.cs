/*
 * Two world entity kinds: Entry is 0, Normal is implicitly 1.
 */
using Common;

namespace Common
{
    public enum WorldEntityType
    {
        Entry = 0, //入口

        Normal, //终点
    }
}
