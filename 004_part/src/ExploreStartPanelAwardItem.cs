/*
 * Shows one reward at an exploration threshold (myProgress) of a map. Init sets the map, and
 * Refresh shows the configured reward icon and plays an Animator state, checked in the order
 * CanGet, Got, Default. A click claims the reward only when it can be claimed, and refreshes on
 * success.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using Config;

public class ExploreStartPanelAwardItem : MonoBehaviour
{
    [Rename("探索度")]
    public int myProgress;
    public Button myBtn;
    public ItemIcon myItemIcon;

    /// <summary>
    /// -1 means no map has been set yet, so Refresh does nothing when OnEnable runs before Init.
    /// </summary>
    private int MapIndex = -1;

    private Animator Animator;
    protected CSLeaker __leaker;
    void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);
        Animator = GetComponent<Animator>();
        __leaker = CSLeaker.Create(this);
    }

    public void Init(int mapIndex)
    {
        MapIndex = mapIndex;
        Refresh();
    }

    private void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        if (MapIndex == -1)
        {
            return;
        }
        int reward;
        // If no reward is configured for this threshold, the icon is left as it was, but the
        // animation state is still updated.
        if(ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(MapIndex).ProgressReward.TryGetValue(myProgress, out reward))
        {
            myItemIcon.Init(reward, true).SetClickPopupInfoDialog();
        }
        if (MeManager.MainPlayer.CanGetProgressReward(MapIndex, myProgress))
        {
            Animator.Play("CanGet");
        }
        else if (MeManager.MainPlayer.IsWorldMapProgressRewardGot(MapIndex, myProgress))
        {
            Animator.Play("Got");
        }
        else
        {
            Animator.Play("Default");
        }
    }

    void onBtnClick()
    {
        if (!MeManager.MainPlayer.CanGetProgressReward(MapIndex, myProgress))
        {
            return;
        }
        OperPlayerGetWorldMapProgressReward.DoOperation(MapIndex, myProgress, (ec) =>
        {
            if(ec != ErrCode.EC_Success)
            {
                MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec));
                return;
            }
            Refresh();
        });
    }
}
