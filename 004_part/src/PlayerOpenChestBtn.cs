/*
 * Drives a button that opens a chest a set number of times, paying with one cost item. Init loads
 * the chest config and shows the total price, which is the item's price times myOpenCount. Refresh
 * colors that price white when the player holds enough and red when not. A click checks the same
 * amount again, then either shows a not-enough message or runs the open operation and refreshes
 * after success.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开箱按钮
/// </summary>
public class PlayerOpenChestBtn : PlayerUIBase
{
    public Text myCostText;
    public int myChestId;
    public int myOpenCount;
    //消耗物品Id
    public int myCostItemId;
    public Button myOpenBtn;
    private ChestInfo myChestInfo;

    private void Awake()
    {
        myOpenBtn.onClick.AddListener(onBtnClick);
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        // Removing the handler before adding it keeps a single subscription when player updates
        // repeat.
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Only changes to the cost item can change whether the player can afford the chest.
        if (id != myCostItemId)
        {
            return;
        }
        Refresh();
    }

    private void onBtnClick()
    {
        //检查消耗数量是否足够
        if (MeManager.MainPlayer.GetItemAmount(myCostItemId) < myChestInfo.ItemInfo.GetPrice(myCostItemId) * myOpenCount)
        {
            var itemName = Formula.GetItemName(myCostItemId);
            var tips = string.Format(LanguageManager.Instance.GetText("ui_common_item_not_enough"), itemName);
            BroadcastManager.Instance.SystemMsg(tips);
            return;
        }
        //进入开箱流程
        OperPlayerOpenChest.DoOperation(myChestId, myOpenCount, myCostItemId, (int ec) =>
        {
            if (ec != ErrCode.EC_Success)
            {
                MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec));
                return;
            }
            Refresh();
        });
    }


    protected override void Init()
    {
        base.Init();
        myChestInfo = Config.ConfigManager.Instance.GetParser<ChestInfoParser>().Get(myChestId);
        myCostText.text = string.Format("{0}", myChestInfo.ItemInfo.GetPrice(myCostItemId) * myOpenCount);
        Refresh();
    }


    /// <summary>
    /// Lets code set the chest, count and cost item instead of the inspector, then reloads through
    /// the parameterless Init.
    /// </summary>
    public void Init(int chestId, int openCount, int costItemId)
    {
        myChestId = chestId;
        myOpenCount = openCount;
        myCostItemId = costItemId;
        Init();
    }

    private void Refresh()
    {
        if (MeManager.MainPlayer.GetItemAmount(myCostItemId) >= myChestInfo.ItemInfo.GetPrice(myCostItemId) * myOpenCount)
        {
            myCostText.color = GlobalColors.Instance.White;
        }
        else
        {
            myCostText.color = GlobalColors.Instance.Red;
        }
    }
}
