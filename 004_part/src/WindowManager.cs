/*
 * Manages popup windows. Windows are loaded by name through a swappable loader delegate and
 * instantiated; open ones are kept in an ordered list whose last entry is the topmost, and windows
 * that are not MultiInstance are cached by name so that reopening them reuses the same object. A
 * wait queue, ordered by priority, opens an entry only when no window is open. Every change sets a
 * dirty flag, and LateUpdate then reorders siblings, hides the windows below the topmost
 * fullscreen one, assigns masks, lifts the top window to the top layer and fires OnWindowChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WindowManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; helpers such as close buttons reach the manager
    /// through it, so it is null before Awake and after destruction.
    /// </summary>
    public static WindowManager Instance;

    /// <summary>
    /// Parent of every open window; if it is unassigned, LateUpdate logs an error and skips the
    /// whole rebuild.
    /// </summary>
    public Transform myLayerNormal;
    /// <summary>
    /// New windows are instantiated under this layer, and when it is set, LateUpdate moves only the
    /// last listed window here.
    /// </summary>
    public Transform myLayerTop;
    /// <summary>
    /// Pool of masks; each one serves at most one active window per rebuild and is matched by mask
    /// type.
    /// </summary>
    public List<WindowMask> myMaskList;

    /// <summary>
    /// These windows are created in Start and left inactive, so later Popup calls find the cached
    /// object, unless the window is MultiInstance.
    /// </summary>
    public List<string> myPreloadWindowList;

    public delegate GameObject LoadAssetDelegate(string windowName);

    /// <summary>
    /// The field is static and Awake always resets it to the Resources loader, so a delegate set
    /// through SetLoadAssetDelegate before Awake is replaced.
    /// </summary>
    private static LoadAssetDelegate LoadWindowAsset;

    public event Action OnWindowChanged;
    public event Action<GameObject> OnWindowClosed;

    /// <summary>
    /// List order is draw order: LateUpdate uses the index as the sibling index, so the last entry
    /// is on top.
    /// </summary>
    public List<PopupWindow>    myWindowList = new List<PopupWindow>();             //所有非缓存的弹出窗口
    /// <summary>
    /// Sorted by ascending priority; entries with equal priority keep their arrival order.
    /// </summary>
    private List<WindowData>    myWaitWindowList = new List<WindowData>();          //需要弹出的等待队列
    /// <summary>
    /// Holds only windows that are not MultiInstance, keyed by window name; Close(string),
    /// IsWindowPopup and DestroyWindow see only these.
    /// </summary>
    private Dictionary<String, PopupWindow> myWindowMap = new Dictionary<string, PopupWindow>(); //缓存的窗口队列

    private bool                myWaitPopupPaused = false;                          //队列等待暂停

    /// <summary>
    /// Many changes in one frame cause a single rebuild in LateUpdate.
    /// </summary>
    private bool myIsDirty;

    void Awake()
    {
        Instance = this;
        LoadWindowAsset = LoadAssetFromResource;
    }
    void Start()
    {

        foreach (var windowName in myPreloadWindowList)
        {
            Preload(windowName);
        }

        // 进入场景时弹出给这个场景排队的窗口
        var defWindow = DefaultPopupWindowManager.Instance.Dequeue(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Opens every window queued for the active scene's name, passing Item1 as the name and
        // Item2 as the open data, until Dequeue returns null.
        while (defWindow != null)
        {
            Popup(defWindow.Item1, defWindow.Item2);
            defWindow = DefaultPopupWindowManager.Instance.Dequeue(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public static void SetLoadAssetDelegate(LoadAssetDelegate loadAssetDelegate)
    {
        LoadWindowAsset = loadAssetDelegate;
    }

    /// <summary>
    /// For example, "EquipPanel" becomes "Bundles/Prefabs/UI/EquipPanel", a path relative to a
    /// Resources folder.
    /// </summary>
    private static string WinName2BundlePath(string windowName)
    {
        return string.Format("Bundles/Prefabs/UI/{0}", windowName);
    }

    private static GameObject LoadAssetFromResource(string windowName)
    {
        var ret = Resources.Load<GameObject>(WinName2BundlePath(windowName));
        if (ret == null)
        {
            Debug.LogError("Window Asset not exist:" + windowName);
            return null;
        }

        return ret;
    }
    /// <summary>
    /// 显示一个窗口
    /// </summary>
    /// <param name="windowName"></param>
    /// <returns></returns>
    public GameObject Popup(string windowName, object openData = null)
    {
        //弹出一个新窗口
        var win = CreateWindow(windowName);
        // Null when the asset is missing or has no PopupWindow; CreateWindow has already logged
        // the error.
        if (win == null)
        {
            return null;
        }
        // Remove followed by Add moves a cached window that is already open to the top instead of
        // listing it twice; a new MultiInstance object is only added.
        myWindowList.Remove(win);
        myWindowList.Add(win);
        win.Show();

        //执行弹出的回调
        var handlers = win.GetComponents<IWindowHandler>();
        // Only IWindowHandler components on the window's root object get OnOpen, and openData may
        // be null.
        foreach (var handler in handlers)
        {
            handler.OnOpen(openData);
        }
        // Sibling order, fullscreen hiding and masks are applied in LateUpdate, not here.
        myIsDirty = true;
        return win.gameObject;
    }
    /// <summary>
    /// 预加载窗口
    /// </summary>
    /// <param name="windowName"></param>
    public GameObject Preload(string windowName)
    {
        var win = CreateWindow(windowName);
        if (win != null)
        {
            // The window is not added to myWindowList, so it stays hidden; a MultiInstance window
            // is not cached, so a later Popup creates another copy.
            win.gameObject.SetActive(false);
            return win.gameObject;
        }
        return null;
    }

    /// <summary>
    /// 排队显示一个窗口
    /// </summary>
    /// <param name="windowName"></param>
    public void PopupQueue(string windowName, OrderedPopupPriority priority, Action<GameObject> popupCallback = null)
    {
        //等待队列中插入
        InsertWaitWindow(windowName, priority, popupCallback);
        //检查队列
        CheckWaitWindowList();
    }

    /// <summary>
    /// 暂停等待队列，用于ExecuteSequence
    /// </summary>
    public void PauseWaitPopupWindow()
    {
        // While paused, queued entries still collect but none open.
        myWaitPopupPaused = true;
    }
    /// <summary>
    /// 恢复等待队列，用于ExecuteSequence终止
    /// </summary>
    public void ResumeWaitPopupWindow()
    {
        // Opens at most the first queued entry, and only when no window is open.
        myWaitPopupPaused = false;
        //检查队列
        CheckWaitWindowList();
    }

    public bool IsInQueue(string windowName)
    {
        // Looks only at waiting entries, not at open windows.
        for (int i = 0; i < this.myWaitWindowList.Count; i++)
        {
            if (this.myWaitWindowList[i].myWindowName == windowName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 插入到等待队列
    /// </summary>
    /// <param name="windowName"></param>
    private void InsertWaitWindow(string windowName, OrderedPopupPriority priority, Action<GameObject> callback)
    {
        var data = new WindowData(windowName, priority, callback);
        // Inserts before the first entry with a strictly greater priority. For example, queued
        // priorities [1,2,2,3] with a new 2 place it at index 3, after the existing 2s.
        for (int i = 0; i < myWaitWindowList.Count; ++i)
        {
            if (myWaitWindowList[i].myPriority > priority)
            {
                myWaitWindowList.Insert(i, data);
                return;
            }
        }
        myWaitWindowList.Add(data);
    }
    /// <summary>
    /// 通过窗口名关闭窗口
    /// </summary>
    /// <param name="windowName"></param>
    public void Close(string windowName)
    {
        PopupWindow win = null;
        // Unknown names and MultiInstance windows are ignored without a log.
        if (!myWindowMap.TryGetValue(windowName, out win))
        {
            return;
        }
        Close(win.gameObject);
    }
    /// <summary>
    /// 关闭一个窗口
    /// </summary>
    /// <param name="go"></param>
    public void Close(GameObject go)
    {
        // OnClose handlers run before removal; cached windows are hidden for reuse, while the
        // others are destroyed.
        PopupWindow win = go.GetComponent<PopupWindow>();
        if (win != null)
        {
            //弹出的回调处理
            var handlers = win.GetComponents<IWindowHandler>();
            foreach (var handler in handlers)
            {
                handler.OnClose();
            }

            myWindowList.Remove(win);

            if (IsWindowCached(win))
            {
                win.gameObject.SetActive(false);
            }
            else
            {
                Destroy(win.gameObject);
            }
        }
        else
        {
            // When go has no PopupWindow, only destroyed entries are pruned from the lists and the
            // cache.
            RemoveNullWindow();
        }

        // If this close left no window open, the next queued window opens here, before
        // OnWindowClosed fires.
        CheckWaitWindowList();

        if (OnWindowClosed != null)
        {
            OnWindowClosed(go);
        }
        myIsDirty = true;
    }

    /// <summary>
    /// Does nothing when no window is open.
    /// </summary>
    public void CloseLast()
    {
        if (myWindowList.Count > 0)
        {
            var window = myWindowList[myWindowList.Count - 1];
            Close(window.gameObject);
        }
    }

    /// <summary>
    /// 关闭所有
    /// </summary>
    public void CloseAll()
    {
        // Walks backwards so that each removal by Close leaves the unvisited indices unchanged.
        // When the last window closes, a queued window may open and stays open.
        for (int i = myWindowList.Count - 1; i >= 0; i--)
        {
            var window = myWindowList[i];
            if (window == null)
                continue;
            Close(window.gameObject);
        }
    }

    /// <summary>
    /// 销毁窗口
    /// </summary>
    /// <param name="windowName"></param>
    /// <param name="delay"></param>
    public void DestroyWindow(string windowName, float delay = 0f)
    {
        PopupWindow win = null;
        // Only cached windows can be destroyed by name; other names do nothing.
        if (myWindowMap.TryGetValue(windowName, out win))
        {
            if (win != null)
            {
                myWindowList.Remove(win);
                // delay is passed to Unity's Destroy, and the window leaves the list and the cache
                // at once.
                Destroy(win.gameObject, delay);
            }
            else
            {
                // A cached entry that was already destroyed is cleaned up by pruning nulls.
                RemoveNullWindow();
            }

            myWindowMap.Remove(windowName);

            CheckWaitWindowList();

            myIsDirty = true;
        }
    }

    public void DestroyWindow(GameObject go, float delay = 0f)
    {
        bool find = false;
        // Only cached windows can be found; any other object logs an error and is left alone.
        foreach (KeyValuePair<string, PopupWindow> pair in myWindowMap)
        {
            if (pair.Value.gameObject == go)
            {
                find = true;
                DestroyWindow(pair.Key, delay);
                // DestroyWindow removes a key from myWindowMap, so enumeration must stop here or
                // the dictionary enumerator throws.
                break;
            }
        }
        if (!find)
        {
            Debug.LogError(String.Format("Destroy Window Not Exist:{0}", go.name));
        }
    }

    public bool IsWindowPopup(string windowName)
    {
        PopupWindow win = null;
        myWindowMap.TryGetValue(windowName, out win);
        // False for MultiInstance windows, and also for an open window that LateUpdate deactivated
        // because a fullscreen window covers it.
        if (win != null && win.gameObject.activeSelf)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 有指定窗口弹出或者队列中等待
    /// </summary>
    /// <returns></returns>
    public bool HasWindowPopup()
    {
        // Waiting queue entries count as well as open windows.
        return myWindowList.Count > 0 || myWaitWindowList.Count > 0;
    }
    /// <summary>
    /// 有全屏窗口存在
    /// </summary>
    /// <returns></returns>
    public bool HasFullscreenWindow()
    {
        // Checks every open window, including ones hidden below another fullscreen window.
        foreach (var ui in myWindowList)
        {
            if (ui.myFullscreen)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 显示最上面的窗口
    /// </summary>
    /// <returns></returns>
    public PopupWindow GetTopWindow()
    {
        // The last entry is the topmost; null when none is open.
        if (myWindowList.Count > 0)
        {
            return myWindowList[myWindowList.Count - 1];
        }
        return null;
    }

    void LateUpdate()
    {
        if (myIsDirty)
        {
            // Cleared before the layer check, so after the early return the rebuild does not retry
            // until the next change.
            myIsDirty = false;

            if (myLayerNormal == null)
            {
                Debug.LogError("WindowManager Layer Normal is Null");
                return;
            }

            // Destroyed windows are pruned first, so the loops below never dereference them.
            RemoveNullWindow();

            for (int i = 0; i < myWindowList.Count; i++)
            {
                // Parents every window back to the normal layer and makes list order match sibling
                // order.
                myWindowList[i].transform.SetParent(myLayerNormal, false);
                myWindowList[i].transform.SetSiblingIndex(i);
            }

            //inactive but fullscreen
            for (int i = myWindowList.Count - 1; i >= 0; i--)
            {
                // Activates windows from the top down until the first fullscreen one, then
                // deactivates all below it. For example, [A, B(fullscreen), C] leaves C and B
                // active and A inactive.
                myWindowList[i].gameObject.SetActive(true);
                if (myWindowList[i].myFullscreen)
                {
                    for (int j = i - 1; j >= 0; j--)
                    {
                        myWindowList[j].gameObject.SetActive(false);
                    }
                    break;
                }
            }
            // A copy, so each mask can be taken at most once per rebuild.
            List<WindowMask> freeMask = new List<WindowMask>(myMaskList);
            // Walks top-down so higher windows get the first matching mask of their type.
            for (int i = myWindowList.Count - 1; i >= 0; i--)
            {
                if (myWindowList[i].gameObject.activeInHierarchy)
                {
                    //遮罩Index
                    var mask = GetMask(freeMask, myWindowList[i].myMaskType);
                    if (mask != null)
                    {
                        freeMask.Remove(mask);
                        mask.gameObject.SetActive(true);
                        mask.myAttachWindow = myWindowList[i];
                        // Inserting the mask at the window's index shifts the window and later
                        // siblings up by one, so when they share a parent the mask draws just
                        // beneath the window.
                        mask.transform.SetSiblingIndex(myWindowList[i].transform.GetSiblingIndex());
                    }
                }
            }
            // Masks not claimed by any active window are hidden.
            foreach (var mask in freeMask)
            {
                mask.gameObject.SetActive(false);
            }


            //Top层，仅限一个窗口，用于弹出特效
            if (myLayerTop != null)
            {
                // Runs after masks are placed in the normal layer; only the topmost window moves
                // to the top layer.
                for (int i = 0; i < myWindowList.Count; i++)
                {
                    if (i == myWindowList.Count - 1)
                    {
                        myWindowList[i].transform.SetParent(myLayerTop, false);
                    }
                    else
                    {
                        myWindowList[i].transform.SetParent(myLayerNormal, false);
                    }
                }
            }

            // An exception thrown by a subscriber is logged by stack trace only and does not stop
            // LateUpdate.
            try
            {
                if (OnWindowChanged != null)
                {
                    OnWindowChanged();
                }
            }
            catch (Exception e)
            {
                Debug.LogError("OnWindowChangeError:" + e.StackTrace);
            }
        }
    }

    /// <summary>
    /// Returns the first mask in list order with the requested type, or null.
    /// </summary>
    private WindowMask GetMask(List<WindowMask> list, WinMaskType maskType)
    {
        foreach (var mask in list)
        {
            if (mask.myMaskType == maskType)
            {
                return mask;
            }
        }
        return null;
    }

    /// <summary>
    /// Linear scan over the cache values; true only for windows registered by name.
    /// </summary>
    private bool IsWindowCached(PopupWindow window)
    {
        foreach (var pair in myWindowMap)
        {
            if (pair.Value == window)
            {
                return true;
            }
        }
        return false;
    }

    private void CheckWaitWindowList()
    {
        // Opens one entry per call, without open data; the callback receives Popup's result, which
        // is null if loading failed.
        if (!myWaitPopupPaused)
        {
            //没有窗口打开
            if (myWindowList.Count == 0)
            {
                if (myWaitWindowList.Count > 0)
                {
                    var windata = myWaitWindowList[0];
                    myWaitWindowList.RemoveAt(0);
                    var go = Popup(windata.myWindowName);
                    if (windata.myCallback != null)
                    {
                        windata.myCallback(go);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unity's == treats destroyed objects as null, so destroyed windows are dropped from both
    /// lists and the cache.
    /// </summary>
    private void RemoveNullWindow()
    {
        //list replaced by null but not clear
        for (int i = myWindowList.Count - 1; i >= 0; i--)
        {
            if (myWindowList[i] == null)
            {
                myWindowList.RemoveAt(i);
            }
        }
        for (int i = myWaitWindowList.Count - 1; i >= 0; i--)
        {
            if (myWaitWindowList[i] == null)
            {
                myWaitWindowList.RemoveAt(i);
            }
        }

        // The keys are copied because removing from a dictionary while enumerating it throws.
        List<string> keys = new List<string>(myWindowMap.Keys);
        foreach (var key in keys)
        {
            if (myWindowMap[key] == null)
            {
                myWindowMap.Remove(key);
            }
        }
    }


    /// <summary>
    /// Returns the cached instance when one exists; otherwise it loads, validates and instantiates
    /// the prefab.
    /// </summary>
    private PopupWindow CreateWindow(string windowName)
    {
        PopupWindow ret = null;
        if (!myWindowMap.TryGetValue(windowName, out ret))
        {
            var recipe = LoadWindowAsset(windowName);
            if (recipe == null)
            {
                Debug.LogError(string.Format("WindowName has not prefab:{0}", windowName));
                return null;
            }
            if (recipe.GetComponent<PopupWindow>() == null)
            {
                Debug.LogError("Window has not PopupWindow component:" + windowName);
                return null;

            }
            // The loaded prefab is set inactive so the clone starts inactive and its Awake waits
            // until it is first shown.
            recipe.SetActive(false);
            GameObject go = GameObject.Instantiate(recipe, myLayerTop);
            // Naming the clone after the key drops Unity's "(Clone)" suffix.
            go.name = windowName;

            ret = go.GetComponent<PopupWindow>();
            // MultiInstance windows are never cached, so each Popup makes a new copy and Close
            // destroys it.
            if (!ret.MultiInstance)
            {
                myWindowMap[windowName] = ret;
            }
        }

        return ret;
    }
}
