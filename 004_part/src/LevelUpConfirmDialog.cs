/*
 * Shows a dialog comparing base battle properties before and after a level change. Init computes
 * the character's properties at both levels with the same profession and jingjie and adds one row
 * for each base property whose value changes. TryPopup compares the level saved under LastLevel
 * with the current one. When they differ it shows the dialog and saves the new level, so the same
 * change pops up only once. ResetLevel saves the current level without showing anything.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpConfirmDialog : MonoBehaviour
{
    public Text myFromLevelText;
    public Text myToLevelText;
    public Transform myPropSlot;
    public GameObject myPropItemPrefab;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(int fromLevel, int toLevel)
    {
        var player = MeManager.MainPlayer;
        myFromLevelText.text = fromLevel.ToString();
        myToLevelText.text = toLevel.ToString();
        UIUtils.DestroyActivedChildren(myPropSlot);
        int count = 0;
        var fromProp = BattleFormula.CalcCharacterBattleProps(player.Profession, fromLevel, player.Jingjie);
        var toProp = BattleFormula.CalcCharacterBattleProps(player.Profession, toLevel, player.Jingjie);
        var propCfgInfoParser = ConfigManager.Instance.GetParser<PropCfgInfoParser>();
        foreach (PropType propType in propCfgInfoParser.GetPropsByCatalog(PropCatalog.Base)) {
            int fromValue = BattleFormula.GetRawProp(fromProp, propType);
            int toValue = BattleFormula.GetRawProp(toProp, propType);
            // Unchanged properties get no row.
            if(fromValue == toValue) continue;
            var propItem = UIUtils.Instantiate(myPropItemPrefab, myPropSlot, false);
            propItem.SetActive(true);
            propItem.GetComponent<PlayerPropItem>().Init(propType, fromValue, toValue, true);
            // Counts only added rows: the 1st, 3rd and so on keep their background image, while
            // the 2nd, 4th and so on lose it, so rows alternate.
            if (count++ % 2 != 0) {
                propItem.GetComponent<Image>().enabled = false;
            }
        }
    }

    public static bool TryPopup()
    {
        int preLevel = ConsoleDataManager.Instance.Get<int>(ConsoleDataManager.ConsoleDataKey.LastLevel);
        int nowLevel = MeManager.MainPlayer.Level;
        // Equal levels, including a repeat call after a popup, mean there is nothing to show.
        if (preLevel == nowLevel) return false;
        WindowManager.Instance.Popup(WindowName.LEVEL_UP_CONFIRM_DIALOG)
            .GetComponent<LevelUpConfirmDialog>().Init(preLevel, nowLevel);
        // Saved after the popup, so the next call compares against the level just shown.
        ConsoleDataManager.Instance.Set(ConsoleDataManager.ConsoleDataKey.LastLevel, nowLevel);
        return true;
    }

    public static void ResetLevel()
    {
        int nowLevel = MeManager.MainPlayer.Level;
        ConsoleDataManager.Instance.Set(ConsoleDataManager.ConsoleDataKey.LastLevel, nowLevel);
    }

    protected CSLeaker __leaker;
}
