/*
 * World-map UI root, reachable through the static Instance set in Awake. It switches between a
 * no-character UI group and a character UI group, and shows or hides the myHideUI group on
 * request. It listens for the lack-of-action-power event and unsubscribes on destroy if the
 * manager still exists.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class WorldUIRoot : MapMeCharacterUIBase
{
    public static WorldUIRoot Instance;

    public GameObject[] myHideUI;

    public GameObject[] myWithoutCharacterUIs;

    public GameObject[] myWithCharacterUIs;

    private void Awake()
    {
        Instance = this;
    }

    protected override void Start()
    {
        base.Start();

        // If the base has not marked itself initialized by Start, the no-character layout is
        // shown; Init switches the two groups the other way.
        if (!myInited)
        {
            foreach (var c in myWithoutCharacterUIs)
            {
                c.SetActive(true);
            }
            foreach (var c in myWithCharacterUIs)
            {
                c.SetActive(false);
            }
        }

        // Removed again in OnDestroy, which skips the step when the manager is already gone.
        WorldControlManager.Instance.OnLackActionPower += Instance_OnLackActionPower;

        // 子场景结束回来，要刷新一次引导状态
        if(GuideEventManager.Instance != null)
        {
            GuideEventManager.Instance.StartGuide();
        }
    }

    protected override void Init()
    {
        foreach (var c in myWithoutCharacterUIs)
        {
            c.SetActive(false);
        }
        foreach (var c in myWithCharacterUIs)
        {
            c.SetActive(true);
        }
    }


    protected override void OnDestroy()
    {
        Instance = null;
        if (WorldControlManager.Instance != null)
        {
            WorldControlManager.Instance.OnLackActionPower -= Instance_OnLackActionPower;
        }
    }

    public void HideUI()
    {
        foreach (GameObject ui in myHideUI)
        {
            ui.SetActive(false);
        }
    }

    public void ShowUI()
    {
        foreach (GameObject ui in myHideUI)
        {
            ui.SetActive(true);
        }
    }

    void Instance_OnLackActionPower()
    {
        // Below the move cost, a confirm dialog offers to end exploration; otherwise the
        // WORLD_CURE_NO_NEED error text is shown instead.
        if (MapRoot.Instance.myMeCharacter.Component.ActionPower < Common.Const.MoveActionPower)
        {
            ConfirmDialog.Popup("当前行动力不足，是否结束探索？", () =>
            {
                MapRoot.Instance.EndExplore();
            }, null, true).SetConfirmText("结束探索");
        }
        else
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(ErrCode.WORLD_CURE_NO_NEED));
        }
    }
}
