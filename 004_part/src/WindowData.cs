/*
 * One window waiting in WindowManager's queue, holding its name, its priority and the callback
 * that receives the window once it is shown.
 */
using System;
using UnityEngine;

/// <summary>
/// WindowManager等待队列里的一个窗口
/// </summary>
public class WindowData
{
    public string myWindowName;
    public OrderedPopupPriority myPriority;
    //弹出后回调，参数是弹出的窗口
    public Action<GameObject> myCallback;

    public WindowData(string windowName, OrderedPopupPriority priority, Action<GameObject> callback)
    {
        myWindowName = windowName;
        myPriority = priority;
        myCallback = callback;
    }
}
