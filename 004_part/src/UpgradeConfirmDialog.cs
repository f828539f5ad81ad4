/*
 * Shows a dialog comparing base battle properties before and after a jingjie change at the
 * player's current level. Init fills in both jingjie names and the current level against the
 * target jingjie's level limit. It adds one row for each base property whose value differs between
 * the two jingjie.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeConfirmDialog : MonoBehaviour
{
    public Text myFromJingjieText;
    public Text myToJingjieText;
    public Text myUnlockLevelText;
    public Transform myPropSlot;
    public GameObject myPropItemPrefab;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(Jingjie fromJingjie, Jingjie toJingjie)
    {
        var player = MeManager.MainPlayer;
        myFromJingjieText.text = LanguageManager.Instance.GetEnumName(fromJingjie);
        myToJingjieText.text = LanguageManager.Instance.GetEnumName(toJingjie);
        var cfg = ConfigManager.Instance.GetParser<PlayerJingjieInfoParser>().Get(toJingjie);
        // Shows the current level over the target's level limit, e.g. 35/40 for level 35 and a
        // limit of 40.
        myUnlockLevelText.text = $"{player.Level}/{cfg.LevelLimit}";
        UIUtils.DestroyActivedChildren(myPropSlot);
        int count = 0;
        var fromProp = BattleFormula.CalcCharacterBattleProps(player.Profession, player.Level, fromJingjie);
        var toProp = BattleFormula.CalcCharacterBattleProps(player.Profession, player.Level, toJingjie);
        var propCfgInfoParser = ConfigManager.Instance.GetParser<PropCfgInfoParser>();
        foreach (PropType propType in propCfgInfoParser.GetPropsByCatalog(PropCatalog.Base)) {
            int fromValue = BattleFormula.GetRawProp(fromProp, propType);
            int toValue = BattleFormula.GetRawProp(toProp, propType);
            // Properties that the jingjie change leaves unchanged get no row.
            if(fromValue == toValue) continue;
            var propItem = UIUtils.Instantiate(myPropItemPrefab, myPropSlot, false);
            propItem.SetActive(true);
            propItem.GetComponent<PlayerPropItem>().Init(propType, fromValue, toValue, true);
            // Every second added row loses its background image, so rows alternate.
            if (count++ % 2 != 0) {
                propItem.GetComponent<Image>().enabled = false;
            }
        }
    }
}
