/*
 * Event objects that hold listeners in a HashSet, so adding the same delegate twice keeps one
 * entry and one remove takes it out. Fire copies the set into a pooled list before invoking
 * anything. Because of that copy, listeners may add or remove listeners, or fire the same object
 * again, without disturbing the call in progress. Each listener runs inside its own try/catch, so
 * a failing listener is logged and the rest still run. The generic classes repeat this design for
 * one to four arguments.
 */
using Common;
using System;
using System.Collections.Generic;

// 多播的Action，和C#内置的Action区别是这个能支持哈希表存，方便重复关注、取消关注
public class MulAction
{
    /// <summary>
    /// Delegates compare equal when their target and method match, so adding the same instance
    /// method again is ignored. Calls follow HashSet enumeration order, which is not guaranteed to
    /// match registration order.
    /// </summary>
    public HashSet<Action> myActionSet = new HashSet<Action>();
    /// <summary>
    /// Pool of spare snapshot lists. Each active Fire takes its own list, so nested Fire calls
    /// never share one.
    /// </summary>
    Stack<List<Action>> myStack = new Stack<List<Action>>();

    List<Action> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        // A new list is allocated only when every pooled list is in use, for example by a Fire
        // nested inside a listener.
        return new List<Action>();
    }

    void PushList(List<Action> list)
    {
        myStack.Push(list);
    }

    public void AddListener(Action action)
    {
        myActionSet.Add(action);
    }

    /// <summary>
    /// Removing a delegate that is not registered does nothing.
    /// </summary>
    public void RemoveListener(Action action)
    {
        myActionSet.Remove(action);
    }

    /// <summary>
    /// Clearing during Fire does not stop the current round, since the snapshot has already been
    /// taken.
    /// </summary>
    public void ClearListener()
    {
        myActionSet.Clear();
    }

    public void Fire()
    {
        // With no listeners, the pool is left untouched.
        if (myActionSet.Count == 0)
            return;
        var tempList = PopList();

        tempList.Clear();
        // The snapshot fixes who is called this round. A listener removed by an earlier listener
        // is still called, and one added during Fire waits for the next Fire.
        tempList.AddRange(myActionSet);

        foreach (Action it in tempList)
        {
            try
            {
                it.Invoke();
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so a listener's exception does not
                // propagate out of Fire.
                LogUtils.Error("MulAction exception: " + e);
            }
        }

        // Clearing before returning the list to the pool drops its delegate references, so pooled
        // lists do not keep listeners reachable.
        tempList.Clear();
        PushList(tempList);
    }

    /// <summary>
    /// Mutates and returns the left operand, so x += a keeps the same instance and its existing
    /// listeners; a null left operand throws.
    /// </summary>
    public static MulAction operator +(MulAction mulAction, Action action)
    {
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction operator -(MulAction mulAction, Action action)
    {
        mulAction.RemoveListener(action);
        return mulAction;
    }
}
// 泛型版本的MulAction，不同类型参数的Action分开写，泛型事件由于必须继承自EventArgs，不能用于浮点/整型等类型
// 另外，使用HashSet强制处理，重复注册同一个事件时只会执行一次。可以避免内部使用多播委托将相同的回调执行多次
public class MulAction<T>
{
    /// <summary>
    /// Same design as MulAction, but every listener in one Fire receives the same argument value.
    /// </summary>
    public HashSet<Action<T>> myActionSet = new HashSet<Action<T>>();
    Stack<List<Action<T>>> myStack = new Stack<List<Action<T>>>();

    List<Action<T>> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        return new List<Action<T>>();
    }

    void PushList(List<Action<T>> list)
    {
        myStack.Push(list);
    }

    public void AddListener(Action<T> action)
    {
        myActionSet.Add(action);
    }

    public void RemoveListener(Action<T> action)
    {
        myActionSet.Remove(action);
    }

    public void ClearListener()
    {
        myActionSet.Clear();
    }

    public void Fire(T para)
    {
        if (myActionSet.Count == 0)
            return;
        // A reentrant Fire with a different argument gets its own snapshot list, and the outer
        // loop continues with its original argument.
        var tempList = PopList();

        tempList.Clear();
        tempList.AddRange(myActionSet);

        foreach (Action<T> it in tempList)
        {
            try
            {
                it.Invoke(para);
            }
            catch (Exception e)
            {
                LogUtils.Error("MulAction exception: " + e);
            }
        }

        tempList.Clear();
        PushList(tempList);
    }

    public static MulAction<T> operator +(MulAction<T> mulAction, Action<T> action)
    {
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction<T> operator -(MulAction<T> mulAction, Action<T> action)
    {
        mulAction.RemoveListener(action);
        return mulAction;
    }
}


/// <summary>
/// Two-argument variant with the same snapshot, pooling and per-listener catch as MulAction.
/// </summary>
public class MulAction<T1, T2>
{
    public HashSet<Action<T1, T2>> myActionSet = new HashSet<Action<T1, T2>>();
    Stack<List<Action<T1, T2>>> myStack = new Stack<List<Action<T1, T2>>>();

    List<Action<T1, T2>> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        return new List<Action<T1, T2>>();
    }

    void PushList(List<Action<T1, T2>> list)
    {
        myStack.Push(list);
    }

    public void AddListener(Action<T1, T2> action)
    {
        myActionSet.Add(action);
    }

    public void RemoveListener(Action<T1, T2> action)
    {
        myActionSet.Remove(action);
    }

    public void ClearListener()
    {
        myActionSet.Clear();
    }

    public void Fire(T1 para1, T2 para2)
    {
        if (myActionSet.Count == 0)
            return;
        var tempList = PopList();

        tempList.Clear();
        tempList.AddRange(myActionSet);

        foreach (Action<T1, T2> it in tempList)
        {
            try
            {
                it.Invoke(para1, para2);
            }
            catch (Exception e)
            {
                LogUtils.Error("MulAction exception: " + e);
            }
        }

        tempList.Clear();
        PushList(tempList);
    }

    public static MulAction<T1, T2> operator +(MulAction<T1, T2> mulAction, Action<T1, T2> action)
    {
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction<T1, T2> operator -(MulAction<T1, T2> mulAction, Action<T1, T2> action)
    {
        mulAction.RemoveListener(action);
        return mulAction;
    }
}

/// <summary>
/// Three-argument variant with the same snapshot, pooling and error handling.
/// </summary>
public class MulAction<T1, T2, T3>
{
    public HashSet<Action<T1, T2, T3>> myActionSet = new HashSet<Action<T1, T2, T3>>();
    Stack<List<Action<T1, T2, T3>>> myStack = new Stack<List<Action<T1, T2, T3>>>();

    List<Action<T1, T2, T3>> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        return new List<Action<T1, T2, T3>>();
    }

    void PushList(List<Action<T1, T2, T3>> list)
    {
        myStack.Push(list);
    }

    public void AddListener(Action<T1, T2, T3> action)
    {
        myActionSet.Add(action);
    }

    public void RemoveListener(Action<T1, T2, T3> action)
    {
        myActionSet.Remove(action);
    }

    public void ClearListener()
    {
        myActionSet.Clear();
    }

    public void Fire(T1 para1, T2 para2, T3 para3)
    {
        if (myActionSet.Count == 0)
            return;
        var tempList = PopList();

        tempList.Clear();
        tempList.AddRange(myActionSet);

        foreach (Action<T1, T2, T3> it in tempList)
        {
            try
            {
                it.Invoke(para1, para2, para3);
            }
            catch (Exception e)
            {
                LogUtils.Error("MulAction exception: " + e);
            }
        }

        tempList.Clear();
        PushList(tempList);
    }

    public static MulAction<T1, T2, T3> operator +(MulAction<T1, T2, T3> mulAction, Action<T1, T2, T3> action)
    {
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction<T1, T2, T3> operator -(MulAction<T1, T2, T3> mulAction, Action<T1, T2, T3> action)
    {
        mulAction.RemoveListener(action);
        return mulAction;
    }
}

/// <summary>
/// Four-argument variant with the same snapshot, pooling and error handling.
/// </summary>
public class MulAction<T1, T2, T3, T4>
{
    public HashSet<Action<T1, T2, T3, T4>> myActionSet = new HashSet<Action<T1, T2, T3, T4>>();
    Stack<List<Action<T1, T2, T3, T4>>> myStack = new Stack<List<Action<T1, T2, T3, T4>>>();

    List<Action<T1, T2, T3, T4>> PopList()
    {
        if (myStack.Count > 0)
        {
            return myStack.Pop();
        }
        return new List<Action<T1, T2, T3, T4>>();
    }

    void PushList(List<Action<T1, T2, T3, T4>> list)
    {
        myStack.Push(list);
    }

    public void AddListener(Action<T1, T2, T3, T4> action)
    {
        myActionSet.Add(action);
    }

    public void RemoveListener(Action<T1, T2, T3, T4> action)
    {
        myActionSet.Remove(action);
    }

    public void ClearListener()
    {
        myActionSet.Clear();
    }

    public void Fire(T1 para1, T2 para2, T3 para3, T4 para4)
    {
        if (myActionSet.Count == 0)
            return;
        var tempList = PopList();

        tempList.Clear();
        tempList.AddRange(myActionSet);

        foreach (Action<T1, T2, T3, T4> it in tempList)
        {
            try
            {
                it.Invoke(para1, para2, para3, para4);
            }
            catch (Exception e)
            {
                LogUtils.Error("MulAction exception: " + e);
            }
        }

        tempList.Clear();
        PushList(tempList);
    }

    public static MulAction<T1, T2, T3, T4> operator +(MulAction<T1, T2, T3, T4> mulAction, Action<T1, T2, T3, T4> action)
    {
        mulAction.AddListener(action);
        return mulAction;
    }

    public static MulAction<T1, T2, T3, T4> operator -(MulAction<T1, T2, T3, T4> mulAction, Action<T1, T2, T3, T4> action)
    {
        mulAction.RemoveListener(action);
        return mulAction;
    }
}
