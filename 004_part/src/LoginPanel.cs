/*
 * Waits for config parsing to finish, swaps the loading content for the login content, then logs
 * in with an account name when any login button is clicked. The account is kept in PlayerPrefs and
 * falls back to a new GUID when none is saved. The debug input text replaces it when that field is
 * active. The result arrives through a CallbackWrapper that is cleared on destroy. A failure
 * closes the blocking dialog and shows the error; a success turns on the login background music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Config;
using Common;

public class LoginPanel : MonoBehaviour
{
	private string myAccount;

    public GameObject myLoginBgm;
    public InputField myDebugAccount;
    public Button[] myLoginBtns;
    public Button mySelectServerBtn;
    public GameObject myLoadingContent;
    public GameObject myLoginContent;
    public UIToggleGroup myServerListGroup;
    public ConfigInitializer myConfigInitializer;
    protected CSLeaker __leaker;

    private void Awake()
    {
        if (myConfigInitializer != null)
        {
            myConfigInitializer.ParseConfigFinished += MyConfigInitializer_ParseConfigFinished;
        }
    }
    void Start()
	{
        __leaker = CSLeaker.Create(this);
        // The GUID default applies only when nothing is saved under this key yet.
        myAccount = PlayerPrefs.GetString("last_debug_account", System.Guid.NewGuid().ToString());
        
        foreach (Button btn in myLoginBtns)
        {
            btn.onClick.AddListener(HandleLoginClicked);
        }
        mySelectServerBtn.onClick.AddListener(OnSelectServerClick);
    }

    private void MyConfigInitializer_ParseConfigFinished()
    {
        myLoadingContent.SetActive(false);
        myLoginContent.SetActive(true);
    }

    private void OnSelectServerClick()
    {
        myServerListGroup.gameObject.SetActive(!myServerListGroup.gameObject.activeSelf);
    }

    private void OnDestroy()
    {
        if (myWrapper != null)
        {
            myWrapper.Clear();
        }
        if (myConfigInitializer != null)
        {
            myConfigInitializer.ParseConfigFinished -= MyConfigInitializer_ParseConfigFinished;
        }
    }

    CallbackWrapper myWrapper;
    void HandleLoginClicked()
    {
        if (myDebugAccount.gameObject.activeInHierarchy)
        {
            myAccount = myDebugAccount.text;
        }
        PlayerPrefs.SetString("last_debug_account", myAccount);
        ShowLoginDialog("fast");
        if (myWrapper == null)
        {
            // One wrapper is created on first use and reused for every later login attempt.
            myWrapper = new CallbackWrapper(HandleLoginResult);
        }
        LoginProc.Instance.LoginFast(myAccount, myWrapper.HandleCallback);
    }

    public void HandleLoginResult(int errCode)
    {
        if (errCode != ErrCode.EC_Success)
        {
            // The blocking dialog opened by ShowLoginDialog is closed here only on failure.
            MessageDialog.CloseBlock();
            MessageDialog.Popup(errCode);
            return;
        }
        if (myLoginBgm != null)
        {
            myLoginBgm.SetActive(true);
        }
        
    }
    public void ShowLoginDialog(string thirdpartyType)
    {
        MessageDialog.PopupBlock(LanguageManager.Instance.GetText("login_msg"));
    }
}
