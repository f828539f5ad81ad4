/*
 * Shows the accumulated hang-up time and the rewards collected so far, then grants them when the
 * window closes. OnEnable settles the player's hang-up data and sums the home and travel seconds.
 * It then starts two coroutines: one redraws the times every second and adds a second to whichever
 * mode is current, and the other polls the server every ten seconds, merging new rewards into
 * UnhandleAward and redrawing the icon list. OnClose calls GetReward, which fetches once more and
 * merges the result. It then awards the merged list, shows it in the award list panel, clears the
 * pending list and the hang-up data, and fires the reward event.
 */
using Config;
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HangUpRewardPanel : PlayerUIBase, IWindowHandler
{
    public Text myTotalTimeText;
    public Text myHomeTimeText;
    public Text myTravelTimeText;
    public Text myTravelCountText;

    public Transform myAwardSlot;
    public GameObject myAwardPrefab;

    public Button myGetRewardBtn;

    /// <summary>
    /// Rewards received by polling but not yet granted. The list is cleared only in GetReward after
    /// awarding, so it carries over between OnEnable calls.
    /// </summary>
    private PlayerAwardMsg UnhandleAward = new PlayerAwardMsg();
    private Dictionary<int, Dictionary<int, int>> RewardItems = new Dictionary<int, Dictionary<int, int>>();
    int TravelCount;
    int HomeTotalSecond;
    int TravelTotalSecond;

    private void Awake()
    {
        myGetRewardBtn.onClick.AddListener(OnGetRewardBtnClick);
    }

    /// <summary>
    /// The button only closes the window; the grant itself happens in OnClose.
    /// </summary>
    void OnGetRewardBtnClick()
    {
        WindowManager.Instance.Close(gameObject);
    }

    private void OnEnable()
    {
        RewardItems.Clear();

        // Settling before the totals are read means they include hang-up time up to now.
        MeManager.MainPlayer.SettleHangUpData();

        HomeTotalSecond = (int)MeManager.MainPlayer.HangUpData.HomeTotalSeconds;
        TravelTotalSecond = 0;
        foreach(var travelData in MeManager.MainPlayer.HangUpData.TravelData)
        {
            TravelTotalSecond += (int)travelData.HangUpTotalSeconds;
        }
        // The number of travel entries, not a duration.
        TravelCount = MeManager.MainPlayer.HangUpData.TravelData.Count;

        // Existing icons are cleared here and drawn again only when a poll returns at least one
        // reward.
        UIUtils.DestroyActivedChildren(myAwardSlot);

        StartCoroutine(AutoUpdateTime());
        StartCoroutine(AutoGetReward());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator AutoUpdateTime()
    {
        while(true)
        {
            UpdateTime();
            yield return new WaitForSeconds(1);
            // Between settlements the elapsed time is kept locally. The mode is read each second,
            // so a mode change redirects the increment.
            if(MeManager.MainPlayer.HangUpData.HangUpType == HangUpType.Home)
            {
                HomeTotalSecond++;
            }
            else
            {
                TravelTotalSecond++;
            }
        }
    }

    /// <summary>
    /// Merges source into target in place. A stackable item with no ParamDict is added onto an
    /// existing target entry with the same Id, and anything else is appended. For example, target
    /// {Id 5, Amount 10} plus a stackable source {Id 5, Amount 3} gives {Id 5, Amount 13}, while a
    /// source entry that has a ParamDict is appended even if Id 5 already exists.
    /// </summary>
    private void MergeAwardMsg(PlayerAwardMsg target, PlayerAwardMsg source)
    {
        var itemInfoParser = Config.ConfigManager.Instance.GetParser<ItemInfoParser>();
        foreach(var data in source.DataList)
        {
            var itemInfo = itemInfoParser.Get(data.Id);

            // 有附加属性的不合并
            if(data.ParamDict != null || itemInfo.CanOverlap == false)
            {
                target.DataList.Add(data);
                continue;
            }

            bool find = false;
            foreach(var curData in target.DataList)
            {
                if(data.Id == curData.Id)
                {
                    curData.Amount += data.Amount;
                    find = true;
                    break;
                }
            }

            if(find == false)
            {
                target.DataList.Add(data);
            }
        }
    }

    IEnumerator AutoGetReward()
    {
        var itemInfoParser = Config.ConfigManager.Instance.GetParser<ItemInfoParser>();

        while (true)
        {
            // The request is not awaited. The next request follows ten seconds later whether or
            // not this callback has run.
            OperPlayerGetHangUpReward.DoOperation((errCode, rewardMsg) => {
                if(errCode != 0)
                {
                    MessageDialog.Popup(LanguageManager.Instance.GetErrText(errCode));
                    return;
                }

                // An empty response leaves the merged list and the shown icons as they are.
                if(rewardMsg.DataList.Count == 0) return;
                MergeAwardMsg(UnhandleAward, rewardMsg);

                // Rebuilds the whole icon list from the merged totals rather than adding only the
                // new entries.
                UIUtils.DestroyActivedChildren(myAwardSlot);
                foreach(var data in UnhandleAward.DataList)
                {
                    var obj = UIUtils.Instantiate(myAwardPrefab, myAwardSlot);
                    obj.SetActive(true);
                    obj.GetComponent<ItemIcon>()
                        .Init(data.Id, true)
                        .SetBottomCount(data.Amount)
                        .SetClickPopupInfoDialog();
                }
            });
            yield return new WaitForSeconds(10);
        }
    }

    void UpdateTime()
    {
        // 90061 seconds becomes 1 day 01:01:01, which GetTimeString shows with the day prefix.
        TimeSpan timeSpan = new TimeSpan(0, 0, HomeTotalSecond);
        myHomeTimeText.text = GetTimeString(timeSpan);
        timeSpan = new TimeSpan(0, 0, TravelTotalSecond);
        myTravelTimeText.text = GetTimeString(timeSpan);

        myTravelCountText.text = string.Format("{0}次", TravelCount);

        timeSpan = new TimeSpan(0, 0, HomeTotalSecond + TravelTotalSecond);
        myTotalTimeText.text = GetTimeString(timeSpan);
    }

    string GetTimeString(TimeSpan timeSpan)
    {
        // Hours wrap at 24, so a non-zero day count is shown separately in front of the clock
        // part.
        if(timeSpan.Days > 0)
        {
            return string.Format("{0}天{1:00}:{2:00}:{3:00}", 
                timeSpan.Days, 
                timeSpan.Hours, 
                timeSpan.Minutes, 
                timeSpan.Seconds
            );
        }
        return string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
    }

    /// <summary>
    /// One final fetch is merged in before the grant, so rewards gathered since the last poll are
    /// included. The SourceData of this last response is passed to both Award and the award list.
    /// </summary>
    void GetReward()
    {
        OperPlayerGetHangUpReward.DoOperation((errCode, rewardMsg) => {
            if(errCode != 0)
            {
                MessageDialog.Popup(LanguageManager.Instance.GetErrText(errCode));
                return;
            }
            MergeAwardMsg(UnhandleAward, rewardMsg);
            UnhandleAward.SourceData = rewardMsg.SourceData;
            MeManager.MainPlayer.Award(UnhandleAward.DataList, rewardMsg.SourceData);

            WindowManager.Instance.Popup(WindowName.AWARD_LIST_PANEL, null).GetComponent<AwardListPanel>()
                .Init(UnhandleAward);
            // The level-up result is forwarded through the event fired below.
            var levelUp = LevelUpConfirmDialog.TryPopup();

            // Clearing both the pending list and the player's hang-up data starts a new period.
            // The event then restarts the timers of the reward button and the reward red dot,
            // which listen for it.
            UnhandleAward.DataList.Clear();
            MeManager.MainPlayer.ClearHangUpData();

            MyEventManager.FireOnGetHangUpReward(levelUp);
        });
    }

    public void OnOpen(object data)
    {
    }

    /// <summary>
    /// Closing the window, by its button or any other way, is what triggers the grant.
    /// </summary>
    public void OnClose()
    {
        GetReward();
    }
}
