/*
 * Passes an error code on to a stored callback until Clear drops it; after that, HandleCallback
 * does nothing.
 */
using System;

/// <summary>
/// 包一层结果回调：Clear之后迟到的结果不再回调（比如界面已经销毁）
/// </summary>
public class CallbackWrapper
{
    private Action<int> myCallback;

    public CallbackWrapper(Action<int> callback)
    {
        myCallback = callback;
    }

    public void HandleCallback(int errCode)
    {
        if (myCallback != null)
        {
            myCallback(errCode);
        }
    }

    public void Clear()
    {
        myCallback = null;
    }
}
