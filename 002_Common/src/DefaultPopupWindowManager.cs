/*
 * Keeps, per scene name, a first-in first-out queue of popup windows (a window name plus optional
 * data) to open when that scene is entered. It also keeps one default main-panel index shared by
 * all scenes. Dequeue hands the windows back one at a time and returns null once that scene has no
 * queue left.
 */
using System;
using System.Collections.Generic;
using Common;

// Scene是对场景的抽象，包括但不限于主城，战斗场景，结算场景，登录场景
// Popup窗口，是指弹出的单个界面，包括了结算界面，登陆界面
// 而DefaultPopupWindows里面存的是每个场景进入时优先加载哪些Popup窗口，从而实现进入场景时弹出的一系列界面
// 同时也有进入该场景时加载哪个主界面的设置
// 但是是通过SceneName进行区分，而不是场景实例。所以在一些情况下需要设置，例如退出战斗场景，所有角色都死亡的结算界面等。增加问题排查难度。
// 很大的问题在于Scene使用的string而不是一个对象，导致扔的时候键值对写入面板名字，而在主界面里找场景时写的是预制体名字，全靠开发人员自己保证不要在游戏生命周期中改变
public class DefaultPopupWindowManager
{
    public static DefaultPopupWindowManager Instance = new DefaultPopupWindowManager();

    Dictionary<string, Queue<System.Tuple<string, object>>> DefaultPopupWindows = new Dictionary<string, Queue<System.Tuple<string, object>>>();

    public void Enqueue(string sceneName, string windowName, object data = null)
    {
        Queue<System.Tuple<string, object>> popupQueue;
        if (!DefaultPopupWindows.TryGetValue(sceneName, out popupQueue))
        {
            popupQueue = new Queue<System.Tuple<string, object>>();
            DefaultPopupWindows.Add(sceneName, popupQueue);
        }

        popupQueue.Enqueue(new System.Tuple<string, object>(windowName, data));
    }
    public System.Tuple<string, object> Dequeue(string sceneName)
    {
        Queue<System.Tuple<string, object>> popupQueue;
        if (!DefaultPopupWindows.TryGetValue(sceneName, out popupQueue))
        {
            return null;
        }

        // Each queue is removed right after its last item is taken, so any queue found here holds
        // at least one item and Queue.Dequeue will not throw.
        var ret = popupQueue.Dequeue();
        if (popupQueue.Count == 0)
        {
            DefaultPopupWindows.Remove(sceneName);
        }
        return ret;
    }

    /// <summary>
    /// -1 means no default main panel; ResetDefMainPanel restores it.
    /// </summary>
    int MainPanelIndex = -1;

    public void SetDefMainPanel(int index)
    {
        MainPanelIndex = index;
    }

    public int GetDefMainPanel()
    {
        return MainPanelIndex;
    }

    public void ResetDefMainPanel()
    {
        MainPanelIndex = -1;
    }
}
