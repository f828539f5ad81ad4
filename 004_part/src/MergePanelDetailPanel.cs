/*
 * Shows how many of one item the player can merge and lets them pick an amount. The amount is set
 * with a slider or with plus and minus buttons, limited to 1 through CanMergeAmount. Init computes
 * that limit, which a function limit forces to 0, and RefreshSelectedAmount redraws the material
 * icons and the money cost for the chosen amount. Changes to a material's count and successful
 * merges both call Init again, which resets the selection to 1. Merge rewards are claimed through
 * the award handler registered in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class MergePanelDetailPanel : PlayerUIBase
{
    public MergePanel myMergePanel;
    public Text myNameText;
    public Text myRequireText;
    public ItemIcon myProductItem;
    public Button myAddBtn;
    public Button myMinusBtn;
    public Slider mySlider;
    public Text myMinCountText;
    public Text myMaxCountText;
    public MultiLanguageText myMergeCountText;
    public Transform myMaterialsIconSlot;
    public Text myCostMoneyText;
    [Header("功能限制时显示")]
    public GameObject myLimitObj;
    [Header("功能开放时显示")]
    public GameObject myMergeGo;
    public Button myMergeBtn;

    int ItemId;
    /// <summary>
    /// SelectedAmount stays at 1 or more. When merging is impossible it stays at 1, so the cost of
    /// a single merge is still shown.
    /// </summary>
    int SelectedAmount;
    /// <summary>
    /// CanMergeAmount is 0 when nothing can be merged or when the function is limited. Several
    /// branches test only for zero.
    /// </summary>
    int CanMergeAmount;
    private void Awake()
    {
        myAddBtn.onClick.AddListener(OnAddBtnClick);
        myMinusBtn.onClick.AddListener(OnMinusBtnClick);
        myMergeBtn.onClick.AddListener(OnMergeBtnClick);
        mySlider.onValueChanged.AddListener(OnSliderValueChanged);
    }
    protected override void Start()
    {
        base.Start();
        // Registered in Start and removed in OnDestroy, so the handler lives exactly as long as
        // the panel.
        AwardManager.Instance.RegisterHandler(HandleReward);
    }
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        AwardManager.Instance.RemoveHandler(HandleReward);
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }
    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Only a change to one of this item's materials rebuilds the panel. Other item count
        // changes are ignored.
        var itemMergeInfo = ConfigManager.Instance.GetParser<ItemMergeInfoParser>().Get(ItemId);
        foreach (var pair in itemMergeInfo.Materials)
        {
            if (pair.Key == id)
            {
                // Passing 0 hides the require text and resets the selection to 1.
                Init(ItemId, 0);
                return;
            }
        }
    }
    void OnSliderValueChanged(float value)
    {
        // The cast truncates. The slider's range is 1 to CanMergeAmount, set in Init.
        SelectedAmount = (int)value;
        RefreshSelectedAmount();
    }
    void OnMinusBtnClick()
    {
        // The minus button never takes the amount below 1.
        if (SelectedAmount <= 1)
        {
            return;
        }
        SelectedAmount--;
        RefreshSelectedAmount();
    }
    void OnAddBtnClick()
    {
        // The plus button stops at CanMergeAmount; when that is 0, the button is hidden anyway.
        if (SelectedAmount >= CanMergeAmount)
        {
            return;
        }
        SelectedAmount++;
        RefreshSelectedAmount();
    }
    public void Init(int itemId, int requireCount = 0)
    {
        ItemId = itemId;
        ItemInfo itemInfo = ConfigManager.Instance.GetParser<ItemInfoParser>().Get(itemId);
        int amount = MeManager.MainPlayer.GetItemAmount(itemId);
        myNameText.text = Formula.GetItemName(itemId);
        // requireCount 0 hides the require text. Otherwise it shows held over required, for
        // example "3/5" when the player has 3 and 5 are needed.
        if (requireCount == 0)
        {
            myRequireText.gameObject.SetActive(false);
        }
        else
        {
            myRequireText.text = $"{amount}/{requireCount}";
        }
        myProductItem.Init(itemId, true).SetBottomCount(1).SetClickPopupInfoDialog();
        // The parser computes this from the main player's current holdings, so Init must be called
        // again after holdings change.
        CanMergeAmount = ConfigManager.Instance.GetParser<ItemMergeInfoParser>().CalcCanMergeAmout(MeManager.MainPlayer, itemId);
        var functionLimitInfoParser = ConfigManager.Instance.GetParser<FunctionLimitInfoParser>();
        FunctionLimitInfo functionLimitInfo = functionLimitInfoParser.Get(FunctionType.ItemMerge, itemId, 0);
        bool isLimit = functionLimitInfoParser.IsLimit(MeManager.MainPlayer, functionLimitInfo);
        myLimitObj.SetActive(isLimit);
        myMergeGo.SetActive(!isLimit);
        if (isLimit)
        {
            myLimitObj.GetComponentInChildren<Text>(true).text = FunctionLimitInfoParser.GetLimitText(functionLimitInfo);
            // A limited function overrides the computed amount, which also hides the amount
            // controls below.
            CanMergeAmount = 0;
        }
        // SelectedAmount is set before the slider range changes, so any clamp callback from the
        // slider still agrees with 1.
        SelectedAmount = 1;

        bool isCanMerge = CanMergeAmount != 0;
        myAddBtn.gameObject.SetActive(isCanMerge);
        myMinusBtn.gameObject.SetActive(isCanMerge);
        mySlider.gameObject.SetActive(isCanMerge);
        if (isCanMerge)
        {
            mySlider.minValue = 1;
            mySlider.maxValue = CanMergeAmount;
            myMinCountText.text = "1";
            myMaxCountText.text = CanMergeAmount.ToString();
        }
        else
        {
            // With nothing to merge, the amount text shows a red 0 and RefreshSelectedAmount
            // leaves it alone.
            myMergeCountText.Format(GlobalColors.WrapColor("0", GlobalColors.Instance.Red));
        }

        RefreshSelectedAmount();
    }
    void RefreshSelectedAmount()
    {
        if (CanMergeAmount != 0)
        {
            myMergeCountText.Format(GlobalColors.WrapColor(SelectedAmount.ToString(), GlobalColors.Instance.White));
            // Setting value fires onValueChanged only when the value differs, so the re-entrant
            // refresh sees the same amount and ends there.
            mySlider.value = SelectedAmount;
        }

        // Materials scale with SelectedAmount. The money entry goes to the cost text, and every
        // other entry becomes an icon.
        Dictionary<int, int> materials = ConfigManager.Instance.GetParser<ItemMergeInfoParser>().GetMaterials(ItemId, SelectedAmount);

        UIUtils.DestroyChildren(myMaterialsIconSlot);
        foreach (var pair in materials)
        {
            if (pair.Key == Const.MoneyId)
            {
                int amount = MeManager.MainPlayer.GetItemAmount(Const.MoneyId);
                // The cost turns red when holdings fall short. For example, 300 held against a
                // cost of 500 shows a red "500".
                if (amount >= pair.Value)
                {
                    myCostMoneyText.text = GlobalColors.WrapColor(pair.Value.ToString(), GlobalColors.Instance.White);
                }
                else
                {
                    myCostMoneyText.text = GlobalColors.WrapColor(pair.Value.ToString(), GlobalColors.Instance.Red);
                }
                continue;
            }
            int amount_ = MeManager.MainPlayer.GetItemAmount(pair.Key);
            // Each icon shows held against required for the selected amount.
            ItemIconManager.Instance.Instantiate(pair.Key, myMaterialsIconSlot, true).SetBottomRequireCount(amount_, pair.Value).SetClickPopupInfoDialog();
        }
    }
    void OnMergeBtnClick()
    {
        // The list panel is closed before anything else, even when the merge is refused.
        myMergePanel.HideListPanel();
        if (CanMergeAmount == 0)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.CannotMerge"));
            return;
        }
        OperPlayerItemMerge.DoOperation(ItemId, SelectedAmount, () =>
           {
               // After a successful merge, the panel rebuilds from the new holdings with the
               // selection back at 1.
               Init(ItemId, 0);
           });
    }
    bool HandleReward(PlayerAwardMsg msg)
    {
        // This returns true only for ItemMerge rewards and then shows them in the award panel with
        // the merge title. Other sources return false and show nothing here.
        if (msg.SourceData.SourceOperate != SourceOperate.ItemMerge)
        {
            return false;
        }
        WindowManager.Instance.Popup(WindowName.AWARD_PANEL, null).GetComponent<AwardPanel>().Init(msg, LanguageManager.Instance.GetText("MergePanel.AwardTitle"));
        return true;
    }
}
