/*
 * Battle speed switch. It sets Time.timeScale from Const.BattleSpeeds, and each click moves to the
 * next entry and wraps to 0. The index is stored under "BattleSpeed" and clamped on load. While
 * the function is locked, a click only shows the limit message. The time scale goes back to 1 at
 * game end and on destroy.
 */
using Common;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class GameSpeedUI : MonoBehaviour
{
    public Text mySpeedText;
    public Button mySwitchBtn;
    public GameObject myLockObj;


    bool isLock;

    private int myIndex;

    private void Start()
    {
        // The lock is checked once, at Start.
        UpdateLock();

        mySwitchBtn.onClick.AddListener(HandleOnClick);

        myIndex = PlayerDataManager.Instance.GetValue<int>("BattleSpeed");
        // Clamped so a stored index outside the current list cannot index past it.
        myIndex = Mathf.Clamp(myIndex, 0, Const.BattleSpeeds.Count - 1);
        UpdateSpeed();
        GamePlayManager.Instance.OnGameEnd += Instance_OnGameEnd;
    }

    private void OnDestroy()
    {
        Time.timeScale = 1;
        if (GamePlayManager.Instance != null)
        {
            GamePlayManager.Instance.OnGameEnd -= Instance_OnGameEnd;
        }
    }

    private void Instance_OnGameEnd()
    {
        Time.timeScale = 1;
    }

    void HandleOnClick()
    {
        if (isLock)
        {
            string limitMsg = FunctionLimitInfoParser.GetLimitText(
                ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().Get(FunctionType.BattleAccelerate, 0, 0));
            BroadcastManager.Instance.SystemMsg(limitMsg);
            return;
        }
        myIndex++;
        if(myIndex >= Const.BattleSpeeds.Count)
        {
            myIndex = 0;
        }
        PlayerDataManager.Instance.SetValue("BattleSpeed", myIndex);
        UpdateSpeed();
    }

    void UpdateSpeed()
    {
        float speed = Const.BattleSpeeds[myIndex];
        // The label is rounded, so a speed of 1.5 would read 2.
        mySpeedText.text = Mathf.RoundToInt(speed).ToString();
        Time.timeScale = speed;
    }

    void UpdateLock()
    {
        isLock = ConfigManager.Instance.GetParser<FunctionLimitInfoParser>().IsLimit(MeManager.MainPlayer, FunctionType.BattleAccelerate, 0, 0);
        myLockObj.SetActive(isLock);
    }
}
