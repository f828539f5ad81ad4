/*
 * Entry button for the secret area. Refresh enables it only when FunctionLimitInfoParser reports
 * no limit for FunctionType.SecretArea, and shows the limit object otherwise. Awake registers a
 * level-update handler that calls Refresh, and OnDestroy removes that handler.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class StageSecretAreaBtn : MonoBehaviour
{
    public Button myBtn;
    public GameObject myLimitObj;
    public Text myLimitText;

    private FunctionLimitInfo info;

    protected CSLeaker __leaker;
    
    private void Awake()
    {
        // Refresh runs in Awake, after the subscription, so the button is correct before any level
        // change.
        myBtn.onClick.AddListener(onBtnClick);

        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
        
        Refresh();
        __leaker = CSLeaker.Create(this);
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
        WindowManager.Instance.Popup(WindowName.STAGE_SECRET_AREA_PANEL);
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        Refresh();
    }

    private void Refresh()
    {
        bool limit = ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().IsLimit(MeManager.MainPlayer, FunctionType.SecretArea, 0, 0);
        myBtn.interactable = !limit;
        myLimitObj.SetActive(limit);
        FunctionLimitInfo info = ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().Get(FunctionType.SecretArea, 0, 0);
        // The limit text is filled with the config's Val even when there is no limit; in that case
        // it is simply hidden with myLimitObj.
        myLimitText.text = string.Format(LanguageManager.Instance.GetText("function_limit_level"), info.Val);
    }
}
