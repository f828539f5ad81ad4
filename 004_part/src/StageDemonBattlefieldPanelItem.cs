/*
 * One layer cell of the battlefield list. A cleared layer shows the finished marker. An uncleared
 * layer shows the battle state and first-clear rewards, and shows the start button only when its
 * previous stage is cleared or it has none. A click repeats that check, queues the battlefield
 * window for the main scene, then starts the stage.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 魔界战场Item
/// </summary>
public class StageDemonBattlefieldPanelItem : PlayerUIBase
{
    public Text myText;
    public Button myBtn;
    public Transform myRewardSlot;
    public GameObject myBattleObj;
    public GameObject myFinishObj;

    private StagePartInfoDemonBattlefield myPartInfo;

    private void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);
    }

    private void onBtnClick()
    {
        //如果前面没有打过，直接返回
        if (MeManager.MainPlayer.GetStageCount(myPartInfo.Id) == 0
                && myPartInfo.Info.PreStage > 0
                && MeManager.MainPlayer.GetStageCount(myPartInfo.Info.PreStage) == 0)
        {
            return;
        }

        // Queues this window for the main scene, so it can pop up again when that scene shows.
        DefaultPopupWindowManager.Instance.Enqueue(MySceneManager.Instance.myMainScene, WindowName.STAGE_DEMON_BATTLEFIELD_PANEL, null);

        OperPlayerStartStage.DoOperation(myPartInfo.Id, (int ec) =>
        {
        });
    }

    private void ScrollCellIndex(int index)
    {
        // Cell indexes start at 0 and layer entries at 1, so cell 0 shows entry 1.
        StagePartInfoDemonBattlefield info = Config.ConfigManager.Instance.GetParser<StagePartInfoDemonBattlefieldParser>().Get(index + 1);
        Init(info);
    }

    public void Init(StagePartInfoDemonBattlefield info)
    {
        myPartInfo = info;
        myText.text = myPartInfo.Layer.ToString();
        Refresh();
    }

    public void Refresh()
    {
        //检查通关
        if (MeManager.MainPlayer.GetStageCount(myPartInfo.Id) > 0)
        {
            myFinishObj.SetActive(true);
            myBattleObj.SetActive(false);
        }
        else
        {
            //显示打开限制
            if (myPartInfo.Info.PreStage == 0 || MeManager.MainPlayer.GetStageCount(myPartInfo.Info.PreStage) > 0)
            {
                myFinishObj.SetActive(false);
                myBattleObj.SetActive(true);

                myBtn.gameObject.SetActive(true);

                //更新首杀奖励
                UpdateReward();
            }
            else
            {
                myFinishObj.SetActive(false);
                myBattleObj.SetActive(true);

                myBtn.gameObject.SetActive(false);

                //更新首杀奖励
                UpdateReward();
            }
        }
    }

    private void UpdateReward()
    {
        UIUtils.DestroyChildren(myRewardSlot);
        // Rewards come from the layer's first-award rules, evaluated at the layer's Level.
        var rewardDict = Config.ConfigManager.Instance.GetParser<RewardRuleInfoParser>().GetRewardDictByRuleList(myPartInfo.Info.FirstAwards, (int)myPartInfo.Info.Level);
        foreach (var kv in rewardDict)
        {
            var itemIcon = ItemIconManager.Instance.Instantiate(kv.Key, myRewardSlot, true);
            itemIcon.SetClickPopupInfoDialog();
            // A count of 0 is shown as a question mark instead of a number.
            itemIcon.SetBottomText(kv.Value == 0 ? "?" : kv.Value.ToString());
        }
    }
}
