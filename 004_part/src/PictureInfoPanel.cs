/*
 * Shows one stage's name, description, icon, repeat cost and reward icons, and lets the player
 * choose how many times to run it before sending the request. Init fills the panel only when the
 * player's stage count for that stage is non-zero, and it keeps the first RepeatCost entry as the
 * cost that is shown. UpdateFtCountText multiplies that cost by the chosen count and colours it
 * against the player's current amount. While the panel is enabled, item-count events for the cost
 * item redraw that text. On a click, the player's amounts are checked before
 * OperPlayerMopUpStage.DoOperation runs, and on success the result panel opens.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class PictureInfoPanel : MonoBehaviour
{
    public Text myNameText;
    public Transform myIconSlot;
    public Text myDescText;
    public MultiLanguageText myCostText;
    public Button myMopUpBtn;
    public Button myMuAddBtn;
    public Button myMuMinusBtn;
    public Text myMuCountText;
    public Transform myAwardSlot;
    public GameObject myAwardItemPrefab;

    private StagePartInfoPicture myInfo;
    /// <summary>
    /// Chosen repeat count. It starts at 1, Init resets it to 1, the minus button keeps it at 1 or
    /// more, and nothing here sets an upper bound.
    /// </summary>
    private int myFastforwandCount = 1;
    /// <summary>
    /// Id and per-run amount of the first RepeatCost entry, in enumeration order, so the cost text
    /// can be redrawn without reading the config again.
    /// </summary>
    private int myCostId;
    private int myCostCount;

    /// <summary>
    /// Target id and count given to Init. They are only passed on to MopUpResultPanel.Init after a
    /// successful operation.
    /// </summary>
    private int myTargetId;
    private int myTargetCount;

    protected CSLeaker __leaker;

    private void Awake()
    {
        myMopUpBtn.onClick.AddListener(HandleMopUpClicked);
        myMuAddBtn.onClick.AddListener(HandleAddClicked);
        myMuMinusBtn.onClick.AddListener(HandleMinusClicked);
        __leaker = CSLeaker.Create(this);
    }
    
    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a hidden panel does not redraw its cost text.
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }
    
    private void OnDisable()
    {
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
    }

    public void Init(StagePartInfoPicture partInfo, int tagetId = 0, int targetCount = 0)
    {
        if (MeManager.MainPlayer.GetStageCount(partInfo.Id) == 0)
        {
            // On this early return, every field and all text keep what an earlier Init set; myInfo
            // stays null if no earlier Init got past this check.
            return;
        }

        myTargetId = tagetId;
        myTargetCount = targetCount;
        
        myFastforwandCount = 1;
        myInfo = partInfo;
        myNameText.text = Formula.GetStageName(partInfo.Info.Id);
        myDescText.text = Formula.GetStageDesc(partInfo.Info.Id);

        // The icon slot is cleared on every Init so that repeated calls do not stack icons.
        UIUtils.DestroyChildren(myIconSlot);
        if (!string.IsNullOrEmpty(partInfo.Info.Icon))
        {
            UIUtils.Instantiate(ResourceManager.Instance.LoadPrefab(partInfo.Info.Icon), myIconSlot, false);
        }

        // 以第一个成本为标准. 且生怕有多个程昌
        foreach (var cost in partInfo.Info.RepeatCost)
        {
            // Only the first entry is used, because the loop breaks at once. If RepeatCost is
            // empty, both fields keep their earlier values.
            myCostId = cost.Key;
            myCostCount = cost.Value;
            break;
        }
        ConfigManager.Instance.GetParser<ItemInfoParser>().Get(myCostId);
        UpdateFtCountText();

        // Reward rules become an item id to count map. Each entry gets a square icon with a click
        // popup and a bottom count, and the count object is hidden when the count is 0.
        Dictionary<int,int> rewardDictByRuleList = ConfigManager.Instance.GetParser<RewardRuleInfoParser>().GetRewardDictByRuleList(partInfo.Info.RepeatAwards);
        UIUtils.DestroyChildren(myAwardSlot);
        foreach (var reward in rewardDictByRuleList)
        {
            ItemIcon icon = ItemIconManager.Instance.InstantiateSquare(reward.Key, myAwardSlot).SetClickPopupInfoDialog().SetBottomCount(reward.Value);
            if (reward.Value == 0)
            {
                icon.myCountObj.SetActive(false);
            }
        }
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Only changes to the cost item matter; the other event arguments are ignored.
        if (id != myCostId)
        {
            return;
        }
        
        UpdateFtCountText();
    }
    
    private void UpdateFtCountText()
    {
        // The repeat-count label is updated even when there is no cost to show.
        myMuCountText.text = string.Format(LanguageManager.Instance.GetText("StagePanel.mop_count"), myFastforwandCount);
        if (myCostCount == 0)
        {
            myCostText.gameObject.SetActive(false);
            return;
        }
        
        myCostText.gameObject.SetActive(true);
        // Example: myCostCount 6 and a count of 3 give 18. Holding 15 shows it in red; holding 18
        // shows it in black, because only a strictly larger cost turns red.
        int cost = myCostCount * myFastforwandCount;
        int currentNum = MeManager.MainPlayer.GetItemAmount(myCostId);
        
        if (cost > currentNum)
        {
            myCostText.Format(GlobalColors.WrapColor(cost.ToString(), GlobalColors.Instance.Red));
        }
        else
        {
            myCostText.Format(GlobalColors.WrapColor(cost.ToString(), GlobalColors.Instance.Black));
        }
    }

    private void HandleMopUpClicked()
    {
        // The cost text uses only the first cost, but here every RepeatCost entry is checked. The
        // first shortfall pops a message naming that item, and nothing is sent.
        foreach (var item in myInfo.Info.RepeatCost)
        {
            int needCount = item.Value * myFastforwandCount;
            int count = MeManager.MainPlayer.GetItemAmount(item.Key);
            if (needCount > count)
            {
                MessageDialog.Popup(string.Format(LanguageManager.Instance.GetText("StagePanel.cost"), Formula.GetItemName(item.Key)), null);
                return;
            }
        }
        
        OperPlayerMopUpStage.DoOperation(myInfo.Id, myFastforwandCount, (ec, awardList) =>
        {
            // A non-success code is shown through MessageDialog; only success opens the result
            // panel with the award list.
            if (ec != ErrCode.EC_Success)
            {
                MessageDialog.Popup(ec);
                return;
            }
            
            WindowManager.Instance.Popup(WindowName.MOP_UP_RESULT_PANEL).GetComponent<MopUpResultPanel>().Init(awardList, myTargetId, myTargetCount);
        });
    }

    private void HandleAddClicked()
    {
        myFastforwandCount++;
        UpdateFtCountText();
    }

    private void HandleMinusClicked()
    {
        myFastforwandCount--;
        // Example: pressing minus at 1 gives 0, which is raised back to 1 before the redraw.
        if (myFastforwandCount < 1)
        {
            myFastforwandCount = 1;
        }
        UpdateFtCountText();
    }
}
