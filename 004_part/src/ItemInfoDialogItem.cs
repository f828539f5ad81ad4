/*
 * Shows one way of obtaining an item inside an item info dialog and, when clicked, opens the
 * window for that source. Init must run first: it stores the source type, its parameter and the
 * owning dialog, fills the label and works out IsLimit. IsLimit switches the row's look and makes
 * the button show a locked message instead of navigating. The meaning of the parameter depends on
 * the type: a stage id for Stage, an ElementType for StageSecretArea and a numeric string world
 * map id for WorldExplore.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoDialogItem : MonoBehaviour
{
    public Text myTypeText;
    public Button mySwitchToBtn;
    public GameObject myCanSwitchToObj;

    private ItemGetType ItemGetType;
    private ItemInfoDialog myItemInfoDialog;

    private object myParam;

    private void Awake()
    {
        mySwitchToBtn.onClick.AddListener(onSwitchToBtnClick);
    }

    /// <summary>
    /// Set by Init; true when the player cannot use this source yet, and also for any type Init
    /// does not handle.
    /// </summary>
    private bool IsLimit;

    private void onSwitchToBtnClick()
    {
        if (IsLimit)
        {
            // The message key is built from the enum name, e.g. Gacha gives
            // ItemInfoDialog.Limit.Gacha.
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText($"ItemInfoDialog.Limit.{ItemGetType}"));
            return;
        }

        switch (ItemGetType)
        {
            case ItemGetType.ItemMerge:
                // The merge window receives the item id of the owning dialog.
                WindowManager.Instance.Popup(WindowName.BAGUALU_PANEL, myItemInfoDialog.myItemId);
                break;
            case ItemGetType.Stage:
                var stageInfo = ConfigManager.Instance.GetParser<StageInfoParser>().Get((int)myParam);

                // Only stages flagged for repeat mop-up have a panel to open here; other stages
                // just log an error.
                if (stageInfo.RepeatMopUp)
                {
                    var panel = WindowManager.Instance.Popup(WindowName.PICTURE_INFO_PANEL).GetComponent<PictureInfoPanel>();
                    panel.Init(stageInfo.PartInfo as StagePartInfoPicture, 0, 0);
                }
                else
                {
                    LogUtils.Error($"unsopport type:{stageInfo.Type}");
                }

                break;
            case ItemGetType.StageSecretArea:
                WindowManager.Instance.Popup(WindowName.STAGE_SECRET_AREA_PANEL, new StageSecretAreaPanelSwitchData
                {
                    ElementType = (ElementType)myParam,
                    ShowReturn = true
                });
                break;
            case ItemGetType.Gacha:
                WindowManager.Instance.Popup(WindowName.GACHA_PANEL, true);
                break;
            case ItemGetType.WorldExplore:
                WindowManager.Instance.Popup(WindowName.EXPLORE_START_PANEL);
                break;
        }
    }

    public void Init(ItemGetType type, object param, ItemInfoDialog itemInfoDialog)
    {
        myItemInfoDialog = itemInfoDialog;
        myParam = param;
        ItemGetType = type;
        FunctionLimitInfoParser functionLimitInfoParser = ConfigManager.Instance.GetParser<FunctionLimitInfoParser>();
        switch (type)
        {
            case ItemGetType.ItemMerge:
                myTypeText.text = LanguageManager.Instance.GetEnumName(type);
                IsLimit = functionLimitInfoParser.IsLimit(MeManager.MainPlayer, FunctionType.Bagualu, 0);
                break;
            case ItemGetType.Stage:
                myTypeText.text = Formula.GetStageName((int)param);
                StageInfo stageInfo = ConfigManager.Instance.GetParser<StageInfoParser>().Get((int)param);
                // A stage counts as locked while the player's recorded count for it is zero.
                IsLimit = MeManager.MainPlayer.GetStageCount(stageInfo.Id) == 0;
                break;
            case ItemGetType.StageSecretArea:
                myTypeText.text = LanguageManager.Instance.GetText($"StageSecretAreaListPanel.title_{param}");
                IsLimit = functionLimitInfoParser.IsLimit(MeManager.MainPlayer, FunctionType.SecretArea, 0);
                break;
            case ItemGetType.Gacha:
                myTypeText.text = LanguageManager.Instance.GetEnumName(type);
                IsLimit = functionLimitInfoParser.IsLimit(MeManager.MainPlayer, FunctionType.OpenChest, Const.GachaId);
                break;
            case ItemGetType.WorldExplore:
                var v = LanguageManager.Instance.GetEnumName(type);
                // WorldExplore passes the world map id as a string, e.g. "3" becomes 3; the linked
                // map's name then fills the localized format text.
                var worldMapId = int.Parse((string)param);
                var worldMapInfo = ConfigManager.Instance.GetParser<WorldMapInfoParser>().Get(worldMapId);
                var mapInfo = ConfigManager.Instance.GetParser<MapInfoParser>().Get(worldMapInfo.ClassId);
                myTypeText.text = string.Format(v, mapInfo.Name);
                IsLimit = false;
                break;
            default:
                IsLimit = true;
                break;
        }
        // Unlocked rows show the switch marker, shadow and outline; locked rows hide them and use
        // the ConditionColor false state.
        myCanSwitchToObj.SetActive(!IsLimit);
        GetComponent<Shadow>().enabled = !IsLimit;
        GetComponent<Outline>().enabled = !IsLimit;
        GetComponent<ConditionColor>().SetValue(!IsLimit);
    }
}
