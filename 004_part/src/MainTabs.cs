/*
 * Switches between tab panels so that the panel of the selected tab is active, and lets other
 * windows hide and re-show the whole tab bar. Awake hooks the toggle group and records the panel
 * of any tab already on. Start selects the requested or default tab and then stops tabs from being
 * switched off. Hide requests are kept per requesting object, so the bar reappears only after
 * every requester has called ShowAll.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class MainTabs : MonoBehaviour
{
    public static MainTabs Instance;
    public static int CHARACTER_PANEL = 0;
    public static int MAIN_PANEL = 1;
    public static int STAGE_PANEL = 2;

    /// <summary>
    /// 正在隐藏的请求来源
    /// </summary>
    HashSet<GameObject> myHideReq = new HashSet<GameObject>();

    public UIToggleGroup myToggleGroup;
    public List<UIToggle> myTabs;
    public List<GameObject> myPanelObjs;

    // 默认标签
    public int myDefIndex = 1;

    private GameObject myCurObj;

    private void Awake()
    {
        Instance = this;

        // 事件监听
        myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
        // Switching off is allowed during setup so Start can change the selection; it is turned
        // off again at the end of Start.
        myToggleGroup.myGroup.allowSwitchOff = true;

        for (int i = 0; i < myTabs.Count; i++)
        {
            if(myTabs[i].isOn)
            {
                myCurObj = myPanelObjs[i];
            }
        }
    }

    private void Start()
    {
        // A negative index means no panel was requested, so the inspector default is used.
        int index = DefaultPopupWindowManager.Instance.GetDefMainPanel();
        if(index >= 0)
        {
            ShowPanel(index);
        }
        else
        {
            ShowPanel(myDefIndex);
        }

        myToggleGroup.myGroup.allowSwitchOff = false;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        // Toggles not in myTabs are ignored. The index is also used for myPanelObjs, so the two
        // lists must be in the same order.
        int index = myTabs.IndexOf(obj.GetComponent<UIToggle>());
        if (index < 0) return;

        if (myCurObj != null)
        {
            myCurObj.SetActive(false);
        }
        myCurObj = myPanelObjs[index];
        myCurObj.SetActive(true);
    }

    public void HideAll(GameObject go)
    {
        // In a HashSet, repeated hides from the same object count once, and a single ShowAll from
        // it removes the request.
        myHideReq.Add(go);

        if (myCurObj != null)
        {
            myCurObj.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    public void ShowAll(GameObject go)
    {
        myHideReq.Remove(go);
        // If two windows hid the bar, the first ShowAll leaves one request and the bar stays
        // hidden.
        if (myHideReq.Count > 0) return;

        if (myCurObj != null)
        {
            myCurObj.SetActive(true);
        }

        gameObject.SetActive(true);
    }

    public void ShowPanel(int index)
    {
        // Only switches the toggle on; panels are swapped in MyToggleGroup_onToggleChanged.
        myTabs[index].isOn = true;
    }
}
