/*
 * Counts live objects per runtime type name. Create raises the count for the owner's type, and the
 * finalizer of the returned instance lowers it again, so the count falls only once the garbage
 * collector has finalized that instance.
 */
using System.Collections.Generic;

/// <summary>
/// 泄漏检测：对象持有一个CSLeaker，对象被回收时CSLeaker也被回收，析构时减少计数，
/// 所以ourAliveCount记录每种类型还有多少对象没有被回收。
/// </summary>
public class CSLeaker
{
    public static readonly Dictionary<string, int> ourAliveCount = new Dictionary<string, int>();

    private readonly string myTypeName;

    private CSLeaker(string typeName)
    {
        myTypeName = typeName;
    }

    public static CSLeaker Create(object owner)
    {
        var typeName = owner.GetType().Name;
        lock (ourAliveCount)
        {
            // TryGetValue leaves count at 0 for a type not seen before, so the first Create for
            // that type stores 1.
            ourAliveCount.TryGetValue(typeName, out var count);
            ourAliveCount[typeName] = count + 1;
        }
        return new CSLeaker(typeName);
    }

    ~CSLeaker()
    {
        // Finalizers run on their own thread, hence the lock.
        lock (ourAliveCount)
        {
            ourAliveCount[myTypeName]--;
        }
    }
}
