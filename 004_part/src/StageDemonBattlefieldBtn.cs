/*
 * Main-panel entry button for the battlefield window. While the function is limited for the
 * player, the button is disabled and shows a level requirement. It rechecks whenever the player's
 * level changes.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 魔界战场入口mainpanel按钮
/// </summary>
public class StageDemonBattlefieldBtn : MonoBehaviour
{
    public Button myBtn;
    public GameObject myLimitObj;
    public Text myLimitText;

    private FunctionLimitInfo info;

    protected CSLeaker __leaker;

    private void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);

        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;

        // Runs once at creation so the state is right before any level change arrives.
        Refresh();
    }

    private void OnDestroy()
    {
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
        }
    }

    private void onBtnClick()
    {
        WindowManager.Instance.Popup(WindowName.STAGE_DEMON_BATTLEFIELD_PANEL, null);
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        Refresh();
    }

    private void Refresh()
    {
        var isLimit = Config.ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().IsLimit(MeManager.MainPlayer, FunctionType.DemonBattlefield, 0, 0);
        myBtn.interactable = !isLimit;
        myLimitObj.SetActive(isLimit);

        var limitInfo = Config.ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().Get(FunctionType.DemonBattlefield, 0, 0);
        // The requirement text is set in every case, using the limit's Val as the level shown.
        myLimitText.text = string.Format(LanguageManager.Instance.GetText("function_limit_level"), limitInfo.Val);
    }
}
