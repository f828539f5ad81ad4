/*
 * Shows a repaired furniture item: its name, description, level, the player stat it affects, its
 * repaired image and the cost of the next level. Init loads the item and its furniture parameters,
 * then Refresh builds the view. A level-up request goes through OperPlayerFurnitureLevelUp, and
 * the view is rebuilt in the OnFurnitureLevelUp handler, not in the request callback. That event
 * is listened to only while the dialog is enabled, and a level-up of this furniture replays the
 * stat effect.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class FurnitureDialog : PlayerUIBase
{
    public Text myName;
    public MultiLanguageText myLevelText;
    public Text myDesc;
    public Transform myImageSlot;
    public Transform myCostSlot;
    public Button myLevelUpBtn;
    public PlayerPropItem myPropItem;

    [Header("可升级、满级、功能限制显示的对象")]
    public GameObject myLevelUpObj;
    public GameObject myLevelMaxObj;
    public GameObject myFunctionLimitObj;

    private int FurnitureId;

    /// <summary>
    /// Item and Param are set in Init, and Param.Level is read on every refresh and click, so Init
    /// must run first.
    /// </summary>
    private Common.ItemData Item;
    private Common.ItemParamFurniture Param;
    private FurnitureInfo FurnitureInfo;
    private void Awake()
    {
        myLevelUpBtn.onClick.AddListener(onLevelUpBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    private void OnEnable()
    {
        MyEventManager.OnFurnitureLevelUp += MyEventManager_OnFurnitureLevelUp;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        MyEventManager.OnFurnitureLevelUp -= MyEventManager_OnFurnitureLevelUp;
    }

    private void MyEventManager_OnFurnitureLevelUp(int id)
    {
        if (id != FurnitureId)
        {
            return;
        }
        // The running effect is stopped first so the new one starts cleanly; Refresh(false) passes
        // instant = false to the prop item before the effect coroutine starts.
        StopAllCoroutines();
        myPropItem.StopEffect();
        Refresh(false);
        StartCoroutine(myPropItem.PlayEffect());
    }

    public void Init(int furnitureId)
    {
        FurnitureId = furnitureId;
        Item = MeManager.MainPlayer.GetItemById(furnitureId);
        Param = Item.GetParam<Common.ItemParamFurniture>();
        Refresh();
    }

    private void Refresh(bool instant = true)
    {
        myName.text = Formula.GetItemName(this.FurnitureId);
        myDesc.text = Formula.GetItemDesc(this.FurnitureId);
        myLevelText.Format(Param.Level);
        FurnitureInfo cfg = ConfigManager.Instance.GetParser<FurnitureInfoParser>().Get(Item.Id);
        float propValue = BattleFormula.GetProp(MeManager.MainPlayer.CalcProps(), cfg.PropType);
        // Builds a key from the enum type name and the value's name, for example "PropType."
        // followed by the member name, and passes it to myPropItem.Init.
        string propName = typeof(PropType).Name + "." + cfg.PropType.ToString();
        myPropItem.Init(propName, string.Format("{0}每小时", (int)propValue), "", instant);
        UIUtils.DestroyChildren(myImageSlot);
        var prefab = ResourceManager.Instance.LoadPrefab(string.Format("Furniture/{0}_repaired", FurnitureId));
        var go = UIUtils.Instantiate(prefab, myImageSlot, false);
        FurnitureInfo = ConfigManager.Instance.GetParser<FurnitureInfoParser>().Get(FurnitureId);
        bool isMax = Param.Level == FurnitureInfo.MaxLevel;
        var flp = ConfigManager.Instance.GetParser<FunctionLimitInfoParser>();
        // The limit is looked up for the next level (Level + 1). When it applies, its text is
        // shown and both the level-up and max-level objects are hidden, so the limit wins over max
        // level.
        var fl = flp.Get(FunctionType.FurnitureLevelUp, FurnitureId, Param.Level + 1);
        bool showLimit = flp.IsLimit(MeManager.MainPlayer, fl);
        if (showLimit)
        {
            myFunctionLimitObj.GetComponentInChildren<Text>(true).text = FunctionLimitInfoParser.GetLimitText(fl);
        }
        myFunctionLimitObj.SetActive(showLimit);
        myLevelUpObj.SetActive(!showLimit && !isMax);
        myLevelMaxObj.SetActive(!showLimit && isMax);

        // Cost icons are rebuilt on each refresh and show owned against required counts. At max
        // level the slot stays empty because no next-level entry is read.
        UIUtils.DestroyChildren(myCostSlot);
        if (!isMax)
        {
            var levelUpInfo = ConfigManager.Instance.GetParser<HomeFurnitureLevelUpInfoParser>().Get(FurnitureId, Param.Level + 1);
            foreach (var kv in levelUpInfo.LevelUpCost)
            {
                int ownedCount = MeManager.MainPlayer.GetItemAmount(kv.Key);
                ItemIconManager.Instance.Instantiate(kv.Key, myCostSlot)
                    .SetBottomRequireCount(ownedCount, kv.Value)
                    .SetClickPopupInfoDialog();
            }
        }
    }
    private void onLevelUpBtnClick()
    {
        // Client-side checks for max level and owned materials show a system message and send no
        // request.
        if (Param.Level == FurnitureInfo.MaxLevel)
        {
            BroadcastManager.Instance.SystemMsg("已满级，无法继续升级");
            return;
        }
        HomeFurnitureLevelUpInfo levelInfo = ConfigManager.Instance.GetParser<HomeFurnitureLevelUpInfoParser>().Get(FurnitureId, Param.Level + 1);
        if (!MeManager.MainPlayer.HasItems(levelInfo.LevelUpCost))
        {
            BroadcastManager.Instance.SystemMsg("材料不足，无法升级");
            return;
        }
        myPropItem.StopEffect();
        OperPlayerFurnitureLevelUp.DoOperation(FurnitureId, ec =>
        {
            if (ec != ErrCode.EC_Success)
            {
                // The level-limit error appears as a broadcast system message and other errors as
                // a popup; success is left to the OnFurnitureLevelUp handler.
                if (ec == ErrCode.PLAYER_FURNITURE_LEVEL_LIMIT)
                {
                    BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetErrText(ec));
                    return;
                }
                MessageDialog.Popup(LanguageManager.Instance.GetErrText(ec));
                return;
            }
        });
    }
}
