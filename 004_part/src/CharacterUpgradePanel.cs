/*
 * Shows the jingjie breakthrough screen: current and next jingjie, the player's level against the
 * current level limit, each base property before and after the breakthrough, and the materials it
 * needs. RefreshDetailPanel caches the two jingjie config entries and the IsMatEnough and
 * IsLevelEnough flags that OnJingjieUpBtnClick reads, so a click acts on the state of the last
 * refresh. The panel is refreshed on enable, on level changes, on count changes of items the next
 * jingjie requires, and after a successful upgrade request. The player event handlers are removed
 * again in OnDestroy.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class CharacterUpgradePanel : PlayerUIBase
{
    public Text myJingjieText;
    public Text myNextJingjieText;

    public MultiLanguageText myJingjieLevelText;
    public MultiLanguageText myJingjieUnlockLevelText;

    public Transform myJingjieUpPropSlot;
    public GameObject myJingjieUpPropPrefab;
    public Button myJingjieUpBtn;
    public GameObject myLevelNotEnoughObj;


    public Transform myMaterialSlot;
    public GameObject myMaterialPrefab;

    /// <summary>
    /// Filled by RefreshDetailPanel; PlayerNextJingjieInfo stays null when the parser has no entry
    /// after the current jingjie.
    /// </summary>
    PlayerJingjieInfo PlayerJingjieInfo;
    PlayerJingjieInfo PlayerNextJingjieInfo;
    bool IsMatEnough;
    bool IsLevelEnough;
    public void Awake()
    {
        myJingjieUpBtn.onClick.AddListener(OnJingjieUpBtnClick);
    }

    private void OnEnable()
    {
        RefreshDetailPanel();
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        // Handlers are attached when the base class reports a player, not in Awake, and detached
        // in OnDestroy.
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        RefreshDetailPanel();
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // With no next jingjie no item can matter; otherwise only item ids listed as requirements
        // of the next jingjie trigger a redraw.
        if (PlayerNextJingjieInfo == null) return;
        if (PlayerNextJingjieInfo.Items.ContainsKey(id))
        {
            RefreshDetailPanel();
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
        }
      
    }


    void RefreshDetailPanel()
    {
        var player = MeManager.MainPlayer;
        var parser = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>();

        PlayerJingjieInfo = parser.Get(player.Jingjie);
        PlayerNextJingjieInfo = parser.Get(player.Jingjie + 1);

        // At the last jingjie only the current name is set and the button is disabled; other
        // texts, rows and both flags keep the values of the previous refresh.
        if (PlayerNextJingjieInfo == null)
        {
            myJingjieText.text = LanguageManager.Instance.GetEnumName(player.Jingjie);
            myJingjieUpBtn.interactable = false;
        }
        else
        {
            myJingjieText.text = LanguageManager.Instance.GetEnumName(PlayerJingjieInfo.Jingjie);
            myNextJingjieText.text = LanguageManager.Instance.GetEnumName(PlayerNextJingjieInfo.Jingjie);

            myJingjieLevelText.Format(player.Level, PlayerJingjieInfo.LevelLimit);

            myJingjieUnlockLevelText.Format(PlayerNextJingjieInfo.LevelLimit);

            UIUtils.DestroyActivedChildren(myJingjieUpPropSlot);
            // Both calculations use the same profession and level and differ only in jingjie, so
            // each row shows the gain from the breakthrough alone.
            var prop1 = BattleFormula.CalcCharacterBattleProps(player.Profession, player.Level, player.Jingjie);
            var prop2 = BattleFormula.CalcCharacterBattleProps(player.Profession, player.Level, player.Jingjie + 1);
            int index = 0;
            var propParser = ConfigManager.Instance.GetParser<PropCfgInfoParser>();
            foreach (var item in propParser.GetPropsByCatalog(PropCatalog.Base))
            {
                var obj = UIUtils.Instantiate(myJingjieUpPropPrefab, myJingjieUpPropSlot);
                obj.SetActive(true);
                var value1 = BattleFormula.GetRawProp(prop1, item);
                var value2 = BattleFormula.GetRawProp(prop2, item);
                obj.GetComponent<PlayerPropItem>().Init(item, value1, value2);
                // The postfix increment tests the old value, so rows at index 1, 3, 5 and so on
                // lose their background Image.
                if (index++ % 2 != 0)
                {
                    obj.GetComponent<Image>().enabled = false;
                }
            }

            UIUtils.DestroyActivedChildren(myMaterialSlot.transform);
            foreach (var mat in PlayerNextJingjieInfo.Items)
            {
                var obj = UIUtils.Instantiate(myMaterialPrefab, myMaterialSlot);
                obj.GetComponent<CharacterUpgradePanelMaterialItem>().Init(mat.Key, mat.Value);
                obj.SetActive(true);
            }
            IsMatEnough = player.HasItems(PlayerNextJingjieInfo.Items);
            // The level must equal the current limit exactly: with a limit of 30, a level 29
            // player gets the not-enough object instead of the button.
            IsLevelEnough = player.Level == PlayerJingjieInfo.LevelLimit;
            myJingjieUpBtn.gameObject.SetActive(IsLevelEnough);
            myLevelNotEnoughObj.SetActive(!IsLevelEnough);
        }
    }

    /// <summary>
    /// Checks materials before level, so a player short on both sees only the material message;
    /// both flags come from the last RefreshDetailPanel.
    /// </summary>
    void OnJingjieUpBtnClick()
    {
        //材料需求
        if (!IsMatEnough)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("CharacterUpgradePanel.MatNotEnough"));
            return;
        }

        //等级需求
        if (!IsLevelEnough)
        {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("CharacterUpgradePanel.LevelNotEnough"));
                return;
        }

        OperPlayerUpgrade.DoOperation(ec =>
        {
            if (ec == ErrCode.EC_Success)
            {
                RefreshDetailPanel();
                var go = WindowManager.Instance.Popup(WindowName.UPGRADE_CONFIRM_DIALOG);
                var dialog = go.GetComponent<UpgradeConfirmDialog>();
                // Passes Jingjie - 1 and Jingjie as the before and after pair, which matches only
                // once the player's jingjie has advanced by the time this callback runs.
                dialog.Init(MeManager.MainPlayer.Jingjie - 1, MeManager.MainPlayer.Jingjie);

                LevelUpConfirmDialog.ResetLevel();
            }
        });
    }
}
