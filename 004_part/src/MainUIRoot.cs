/*
 * Holds the main UI buttons and the money bar, and decides what starts on entering the main
 * screen. A player with an empty name gets the initial panel, and the guide starts only when that
 * window closes; otherwise the guide starts at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUIRoot : MonoBehaviour
{
    public static MainUIRoot Instance;

    public Button myExploreBtn;
    public Button myFastHangUpBtn;

    public GameObject myMoneyUI;

    GameObject myInitialWindow;
    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (MeManager.MainPlayer != null && string.IsNullOrEmpty(MeManager.MainPlayer.Name))
        {
            myInitialWindow = WindowManager.Instance.Popup(WindowName.PLAYER_INITIAL_PANEL, null);
            // The handler is added only in this branch, which is why OnDestroy removes it only
            // when myInitialWindow is set.
            WindowManager.Instance.OnWindowClosed += Instance_OnWindowClosed;
        }
        else if(GuideEventManager.Instance != null)
        {
            GuideEventManager.Instance.StartGuide();
        }
    }

    private void OnDestroy()
    {
        if(WindowManager.Instance != null && myInitialWindow != null)
        {
            WindowManager.Instance.OnWindowClosed -= Instance_OnWindowClosed;
        }
        Instance = null;
    }

    private void Instance_OnWindowClosed(GameObject obj)
    {
        // Closing any other window does not start the guide.
        if(myInitialWindow != null && obj == myInitialWindow && GuideEventManager.Instance != null)
        {
            GuideEventManager.Instance.StartGuide();
        }
    }

    public void SetMoneyUIVisible(bool value)
    {
        myMoneyUI.SetActive(value);
    }
}
