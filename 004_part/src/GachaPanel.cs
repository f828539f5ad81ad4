/*
 * Opens the chest CHEST_ID once or ten times for diamonds and shows the results one by one. While
 * enabled, it registers an award handler with AwardManager; that handler takes chest-opening
 * awards and shows them through a coroutine. The skip button ends the reveal and shows every icon
 * at once.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GachaPanel : PlayerUIBase, IWindowHandler
{
    public CommonBackBtn myBackBtn;
    public Transform myRewardSlot;
    public Button mySkipBtn;
    public PlayerOpenChestBtn myOneBtn;
    public PlayerOpenChestBtn myTenBtn;
    public float myShowInterval = 0.3f;
    private List<GameObject> myIcons = new List<GameObject>();
    private const int CHEST_ID = 6000;
    private void Awake()
    {
        mySkipBtn.onClick.AddListener(onSkipBtnClick);
    }

    private void OnEnable()
    {
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    private void OnDisable()
    {
        AwardManager.Instance.RemoveHandler(HandleAward);
    }

    protected override void Init()
    {
        base.Init();
        myOneBtn.Init(CHEST_ID, 1, Const.DiamonId);
        myTenBtn.Init(CHEST_ID, 10, Const.DiamonId);
    }

    bool HandleAward(PlayerAwardMsg msg)
    {
        // Returning true marks the message as handled by this panel; other sources return false.
        if (msg.SourceData.SourceOperate != SourceOperate.OpenChest)
        {
            return false;
        }
        StartCoroutine(DelayShowResult(msg));
        return true;
    }

    IEnumerator DelayShowResult(PlayerAwardMsg msg)
    {
        mySkipBtn.gameObject.SetActive(true);
        UIUtils.DestroyChildren(myRewardSlot);
        myIcons.Clear();
        foreach (var award in msg.DataList)
        {
            ItemData item = MeManager.MainPlayer.GetItem(award.Index);
            var icon = ItemIconManager.Instance.InstantiateAward(myRewardSlot, award);
            GameObject go = icon.gameObject;
            myIcons.Add(go);
            // All icons are created hidden first, then shown one at a time with myShowInterval
            // between them, for example 0.3 s each, so ten awards take about 3 s.
            UIUtils.GetOrAddComponent<UIView>(icon).Hide();
        }
        foreach (var go in myIcons)
        {
            go.GetComponent<UIView>().Show();
            yield return new WaitForSeconds(myShowInterval);
        }
        mySkipBtn.gameObject.SetActive(false);
    }

    void onSkipBtnClick()
    {
        // Stopping the coroutine ends the staggered reveal; myIcons already holds every icon
        // created, so all of them are shown.
        StopAllCoroutines();
        mySkipBtn.gameObject.SetActive(false);
        if (myIcons != null)
        {
            foreach (var go in myIcons)
            {
                go.GetComponent<UIView>().Show();
            }
        }
    }

    public void OnClose()
    {
    }

    public void OnOpen(object data)
    {
        UIUtils.DestroyChildren(myRewardSlot);
        if (data == null)
        {
            return;
        }
        // When given, data must be a bool; true makes the back button show its return object.
        if ((bool)data)
        {
            myBackBtn.ShowReturnObj();
        }
    }
}
