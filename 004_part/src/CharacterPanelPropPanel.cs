/*
 * Fills the character panel with the main player's name, jingjie, level against the current
 * jingjie's level limit, progress toward the next level, and two lists of battle property rows,
 * base and addition. Awake hooks the upgrade button to myCharacterPanelController, so that field
 * must be set before the component wakes. Refresh runs on every OnEnable and rebuilds every row
 * from config and current player data.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelPropPanel : PlayerUIBase
{
    public CharacterPanelController myCharacterPanelController;
    public Text myNameText;
    public Text myJingjieText;

    public MultiLanguageText myLevelText;
    public Text myExpText;
    public Slider myExpSlider;

    [Header("属性")]
    public Transform myBasePropSlot;
    public Transform myAdditionPropSlot;
    public GameObject myPropPrefab;

    [Header("跳转")]
    public Button myUpgradeBtn;
    private void Awake()
    {
        myUpgradeBtn.onClick.AddListener(myCharacterPanelController.CharacterUpgrade);
    }
    private void OnEnable()
    {
        Refresh();
    }
    public void Refresh()
    {
        var player = MeManager.MainPlayer;
        myNameText.text = player.Name;
        myJingjieText.text = LanguageManager.Instance.GetEnumName(player.Jingjie);

        var jingjieInfo = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(player.Jingjie);

        myLevelText.Format(MeManager.MainPlayer.Level, jingjieInfo.LevelLimit);

        var expParser = ConfigManager.Instance.GetParser<LevelExpParser>();
        // The held exp item amount is cumulative, so subtracting GetExp(1, Level) leaves the
        // progress inside the current level: holding 450 with GetExp returning 400 and levelUpExp
        // 100 shows "50/100".
        int levelUpExp = expParser.GetLevelUpExp(1, player.Level);
        int exp = player.GetItemAmount(Const.PlayerExpItemId);//玩家经验
        exp -= expParser.GetExp(1, player.Level);
        myExpText.text = string.Format("{0}/{1}", exp, levelUpExp);

        // Multiplying by 1.0f forces float division; plain int division would give 0 for any
        // partial progress, while 50/100 yields 0.5 here.
        myExpSlider.value = exp * 1.0f / levelUpExp;

        // Rows from the previous Refresh are destroyed first, otherwise each enable would append a
        // second set.
        UIUtils.DestroyActivedChildren(myBasePropSlot);
        var props = player.CalcBattleProps();
        int index = 0;
        var propParser = ConfigManager.Instance.GetParser<PropCfgInfoParser>();
        foreach (var prop in propParser.GetPropsByCatalog(PropCatalog.Base))
        {
            var obj = UIUtils.Instantiate(myPropPrefab, myBasePropSlot);
            obj.SetActive(true);
            var rawProp = BattleFormula.GetRawProp(props, prop);

            obj.GetComponent<PlayerPropItem>().Init(prop, rawProp);

            // Counting after the increment disables the background Image on the 2nd, 4th and later
            // even rows, giving alternating stripes.
            index++;
            if (index % 2 == 0)
            {
                obj.GetComponent<Image>().enabled = false;
            }
        }

        UIUtils.DestroyActivedChildren(myAdditionPropSlot);
        // Reset so the addition list starts its striping from its own first row.
        index = 0;
       
        foreach (var prop in propParser.GetPropsByCatalog(PropCatalog.Addition))
        {
            var obj = UIUtils.Instantiate(myPropPrefab, myAdditionPropSlot);
            obj.SetActive(true);
            var rawProp = BattleFormula.GetRawProp(props, prop);

            obj.GetComponent<PlayerPropItem>().Init(prop, rawProp);

            index++;
            if (index % 2 == 0)
            {
                obj.GetComponent<Image>().enabled = false;
            }
        }
    }
}
