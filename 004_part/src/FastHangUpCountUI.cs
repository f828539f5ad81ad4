/*
 * Shows how many fast hang-up uses are available: the owned count of the fast hang-up item plus
 * today's remaining free uses. The value is recomputed when the player data arrives, when that
 * item's count changes, and on the fast hang-up event. The content is hidden when the total is
 * zero or less.
 */
using Common;
using UnityEngine;

public class FastHangUpCountUI : PlayerUIBase
{
    public GameObject myContent;
    public UnityEngine.UI.Text myCountText;

    private void Awake()
    {
        MyEventManager.OnFastHangUp += MyEventManager_OnFastHangUp;
    }

    private void MyEventManager_OnFastHangUp()
    {
        int count = MeManager.MainPlayer.GetItemAmount(Const.FastHangUpItemId);
        UpdateContent(count);
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        int count = MeManager.MainPlayer.GetItemAmount(Const.FastHangUpItemId);
        UpdateContent(count);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MyEventManager.OnFastHangUp -= MyEventManager_OnFastHangUp;
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        if (id != Const.FastHangUpItemId)
        {
            return;
        }
        UpdateContent(count);
    }

    void UpdateContent(int count)
    {
        //今日免费增加的次数
        int todayCanUse = Formula.DayFreeFastHangUpTimes - MeManager.MainPlayer.FastHangUpData.TodayFastHangUpCount;
        // Free uses are clamped at zero, so using more than the daily allowance never lowers the
        // item count. For example, 3 items with 5 free uses and 2 used gives 3 + 3 = 6.
        count += (todayCanUse < 0 ? 0 : todayCanUse);
        if (count > 0)
        {
            myContent.SetActive(true);
            myCountText.text = count.ToString();
        }
        else
        {
            myContent.SetActive(false);
        }
    }
}
